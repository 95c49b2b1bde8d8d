using System.Linq;
using Xunit;

namespace Program.Tests
{
    public class StartTests
    {
        /// <summary>Start without the update check (-scu; UpdateLayer still asks the web stand-in for
        /// the server version): GameEnvironment, UpdateLayer and the tables lead
        /// to the Login screen, which speaks its first element; Up opens the login panel on the
        /// account field, typed text lands there, and the arrows move between the fields.</summary>
        [Fact]
        public void StartReachesTheLoginScreen()
        {
            GameRun run = GameRun.Run(new[]
            {
                "wait 3", "UpArrow", "wait 0.5", "UpArrow", "text abc", "Return", "RightArrow", "LeftArrow", "wait 0.5",
            });

            Assert.Equal(new[]
            {
                "Start Game Button",
                "Account Input box, Click to Enter. Swipe down to select historical accounts",
                "Password Input box, Click to Enter",
                "Account Input box, Entered abc, Click to Enter. Swipe down to select historical accounts",
            }, run.Said.Where(s => s.Contains("Button") || s.Contains("Input box")));
        }

        /// <summary>The login panel's server item speaks the server row that LoginLayer reads
        /// through QpDBProxy from the built, keyed Fairyland.db.</summary>
        [Fact]
        public void LoginPanelSpeaksTheServerFromTheDatabase()
        {
            GameRun run = GameRun.Run(new[]
            {
                "wait 3", "Return", "wait 0.5", "RightArrow", "RightArrow", "RightArrow", "RightArrow", "wait 0.5",
            });

            Assert.Contains("Select server button, current selected Local server", run.Said);
        }
    }
}
