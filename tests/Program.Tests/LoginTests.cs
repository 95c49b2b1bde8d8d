using System.Linq;
using System.Text;
using Xunit;

namespace Program.Tests
{
    public class LoginTests
    {
        /// <summary>Job 2: the account and password typed on Login go out in 1002 (the password as
        /// MD5 hex); the reply's role list opens SelectRole, which speaks the role.</summary>
        [Fact]
        public void LogInOpensSelectRoleWithTheRoles()
        {
            GameRun run = GameRun.Run(GameRun.LogIn.Concat(new[] { "RightArrow", "wait 0.5" }));

            string request = Encoding.UTF8.GetString(Assert.Single(run.Requests(1002)).Binary);
            Assert.Contains(GameRun.Account, request);
            Assert.Contains("5ebe2294ecd0e0f08eab7690d2a6ee69", request);
            Assert.Contains("Login successful", run.Said);
            Assert.Contains("Roles list, selected Lanfeng, Yuxu Mountain, Level 1", run.Said);
        }

        /// <summary>Job 2, failure: with no reply for 1002 the server answers an error status, which
        /// the Login screen speaks; it stays on Login.</summary>
        [Fact]
        public void LogInWithoutReplySpeaksTheFailure()
        {
            GameRun run = GameRun.Run(GameRun.LogIn.Concat(new[] { "LeftArrow", "wait 0.5" }),
                editReplies: dir => System.IO.File.Delete(System.IO.Path.Combine(dir, "1002.txt")));

            Assert.Contains("No reply for action 1002", run.Said);
            Assert.DoesNotContain("Login successful", run.Said);
            Assert.StartsWith("Account Input box, Entered " + GameRun.Account, run.Said.Last(s => s.Contains("Input box")));
        }

        /// <summary>Job 4: the chosen role enters the game (1014); MyWorld opens on map 1 of the
        /// reply (2530) and speaks its elements.</summary>
        [Fact]
        public void ChosenRoleEntersMyWorld()
        {
            GameRun run = GameRun.Run(GameRun.EnterWorld.Concat(new[] { "RightArrow", "RightArrow", "RightArrow", "RightArrow", "wait 0.5" }));

            Assert.Single(run.Requests(1014));
            Assert.Single(run.Requests(2530));
            Assert.Contains("Enter the game Button", run.Said);
            Assert.Contains("Dialogue Button. Interact and converse with NPC", run.Said);
            Assert.Contains(run.Said, s => s.StartsWith("Map 1, Click to open the navigation for current map"));
        }
    }
}
