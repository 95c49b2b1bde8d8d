using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using SharpCompress.Compressors.LZMA;
using Xunit;

namespace Program.Tests
{
    /// <summary>Job 1: the update check at start (run without -scu) against updates.example.</summary>
    public class PatchUpdateTests
    {
        /// <summary>The server's manifest names one file with a new sign: only that file is fetched,
        /// unpacked into Patch/ and named in update.bat, which would install it (on Windows).</summary>
        [Fact]
        public void ChangedFileIsDownloadedIntoPatch()
        {
            byte[] patched = Encoding.UTF8.GetBytes("Login: LoginLayer\n");
            string sign = Convert.ToHexString(System.Security.Cryptography.MD5.HashData(patched)).ToLowerInvariant();
            GameRun run = GameRun.Run(new[] { "wait 4" }, job: "PatchUpdate", checkUpdate: true, editReplies: dir =>
            {
                string kept = LocalManifest().First(l => !l.Contains("uilayer"));
                WriteWeb(dir, "lyxl2/Win/info.manifest", Pack(Encoding.UTF8.GetBytes(
                    kept + "\nLyxl2_Data/StreamingAssets/uilayer.unity3d|" + sign + "|" + patched.Length + "\n")));
                WriteWeb(dir, "lyxl2/Win/Lyxl2/Lyxl2_Data/StreamingAssets/uilayer.unity3d.zip", Pack(patched));
            });

            Assert.Equal(new[] { "Checking for updates", "Downloading update, total 0.0M", "Installing update" }, run.Said.Take(3));
            Assert.Equal(patched, File.ReadAllBytes(Path.Combine(run.Player.RunFolder, "Patch/Lyxl2_Data/StreamingAssets/uilayer.unity3d")));
            Assert.Contains("move /y \".\\Patch\\Lyxl2_Data\\StreamingAssets\\uilayer.unity3d\"", File.ReadAllText(Path.Combine(run.Player.RunFolder, "update.bat")));
            Assert.Single(run.Received, r => r.Path != null && r.Path.EndsWith(".zip"));
        }

        /// <summary>With nothing to fetch the game goes on: the version from SeverVersion.txt (7)
        /// goes out with the login (1002, after the account and password).</summary>
        [Fact]
        public void UpToDateClientLogsInWithTheServerVersion()
        {
            GameRun run = GameRun.Run(GameRun.LogIn, job: "PatchUpdate", checkUpdate: true, editReplies: dir =>
                WriteWeb(dir, "lyxl2/Win/info.manifest", Pack(Encoding.UTF8.GetBytes(string.Join("\n", LocalManifest())))));

            Assert.Contains("Already the latest version", run.Said);
            BinaryReader request = new BinaryReader(new MemoryStream(Assert.Single(run.Requests(1002)).Binary));
            Assert.Equal(GameRun.Account, request.ReadString());
            request.ReadString();
            Assert.Equal(7, request.ReadUInt16());
        }

        /// <summary>The installed files' signs (StreamingAssets/info.manifest of the repository).</summary>
        private static string[] LocalManifest([CallerFilePath] string source = "")
        {
            string manifest = Path.Combine(Path.GetDirectoryName(source), "..", "..", "StreamingAssets", "info.manifest");
            return File.ReadAllLines(manifest).Where(l => l.Length > 0).ToArray();
        }

        private static void WriteWeb(string replies, string path, byte[] body)
        {
            string file = Path.Combine(replies, "web", path + ".txt");
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllBytes(file, body);
        }

        /// <summary>LZMA as the update files are stored: properties, size, packed stream.</summary>
        private static byte[] Pack(byte[] data)
        {
            MemoryStream packed = new MemoryStream();
            byte[] properties;
            using (LzmaStream lzma = new LzmaStream(new LzmaEncoderProperties(), false, packed))
            {
                properties = lzma.Properties;
                lzma.Write(data, 0, data.Length);
            }
            return properties.Concat(BitConverter.GetBytes((long)data.Length)).Concat(packed.ToArray()).ToArray();
        }
    }

    /// <summary>Job 2: remembered accounts and the server's account pushes (1019, 1040).</summary>
    public class AccountLoginTests
    {
        /// <summary>A successful login remembers the account (PlayerPrefs); the next start fills it
        /// in, Down on the account field lists it, choosing it logs in with the saved password.</summary>
        [Fact]
        public void RememberedAccountLogsInFromTheList()
        {
            string folder = GameRun.Run(GameRun.LogIn).Player.RunFolder;
            GameRun run = GameRun.Run(new[]
            {
                "wait 3", "Return", "wait 0.5", "LeftArrow", "LeftArrow", "DownArrow", "wait 0.3", "UpArrow", "wait 0.3", "Return", "wait 2",
            }, runFolder: folder);

            Assert.Contains("Account Input box, Entered tester, Click to Enter. Swipe down to select historical accounts", run.Said);
            Assert.Contains("tester, left or right to choose an account", run.Said);
            string request = Encoding.UTF8.GetString(Assert.Single(run.Requests(1002)).Binary);
            Assert.Contains(GameRun.Account, request);
            Assert.Contains("5ebe2294ecd0e0f08eab7690d2a6ee69", request);
        }

        /// <summary>1040 pushed on entering the world asks for the bank password, which goes to
        /// the server for the check (1032, as MD5 hex).</summary>
        [Fact]
        public void PushedPasswordCheckSendsTheBankPassword()
        {
            GameRun run = GameRun.Run(GameRun.EnterWorld.Concat(new[]
            {
                "RightArrow", "Return", "text 123456", "Return", "RightArrow", "Return", "wait 1",
            }), job: "BankPasswordPush");

            Assert.Contains(run.Said, s => s.StartsWith("Please enter your bank password for confirmation."));
            Assert.Contains("e10adc3949ba59abbe56e057f20f883e", Encoding.UTF8.GetString(Assert.Single(run.Requests(1032)).Binary));
        }

        /// <summary>1019 with code 509 speaks its Language_JY text, drops the connection and offers
        /// to log in again, which sends 1002 anew.</summary>
        [Fact]
        public void LoginElsewhereNoticeOffersToLogInAgain()
        {
            GameRun run = GameRun.Run(GameRun.EnterWorld.Concat(new[] { "RightArrow", "Return", "wait 2" }), job: "LoginElsewhere");

            Assert.Contains("Your account has been logged in elsewhere", run.Said);
            Assert.Contains("Your account has already been logged in on another device. Are you sure you want to log in again?", run.Said);
            Assert.Equal(2, run.Requests(1002).Count);
        }
    }

    /// <summary>Job 3: register an account and reset its password (web API).</summary>
    public class RegisterTests
    {
        /// <summary>Login's Register Account opens Regist: the code and the registration go to the
        /// web API; then Retrieve Password resets it, and the reset fills the login fields.</summary>
        [Fact]
        public void RegisterThenResetThePassword()
        {
            GameRun run = GameRun.Run(new[]
            {
                "wait 3", "Return", "wait 0.5",
                "RightArrow", "RightArrow", "RightArrow", "RightArrow", "RightArrow", "RightArrow", "RightArrow", "Return", "wait 1",
                "Return", "text 13800138000", "Return", "RightArrow", "Return", "text newpass1", "Return",
                "RightArrow", "RightArrow", "Return", "wait 0.5", "LeftArrow", "Return", "text 1234", "Return",
                "RightArrow", "RightArrow", "Return", "wait 1", "DownArrow", "wait 0.5",
                "RightArrow", "Return", "wait 1",
                "RightArrow", "Return", "text 13800138000", "Return", "RightArrow", "Return", "wait 0.5",
                "RightArrow", "Return", "text 5678", "Return", "RightArrow", "Return", "text newpass2", "Return",
                "RightArrow", "Return", "text newpass2", "Return", "RightArrow", "Return", "wait 1",
                "LeftArrow", "LeftArrow", "LeftArrow", "LeftArrow", "LeftArrow", "LeftArrow", "LeftArrow", "LeftArrow", "wait 0.5",
            }, job: "Register");

            Assert.Contains("Registration successful.", run.Said);
            Assert.Equal("username=13800138000&password=newpass1&validatorcode=1234",
                Assert.Single(run.Received, r => r.Path == "users/api/Passport/Register").Body);
            Assert.Contains("phone=13800138000&passWord=newpass2&rePassWord=newpass2&validateCode=5678",
                Assert.Single(run.Received, r => r.Path == "users/api/UserInfo/RetakePasswordByPhone").Body);
            Assert.Contains(run.Said, s => s.StartsWith("The password has been successfully reset"));
            Assert.Contains("Account Input box, Entered 13800138000, Click to Enter. Swipe down to select historical accounts", run.Said);
        }

        /// <summary>A code request that the web API fails (no reply) enables Get Verification code
        /// again, so a second press asks again.</summary>
        [Fact]
        public void FailedCodeRequestCanBeRepeated()
        {
            GameRun run = GameRun.Run(new[]
            {
                "wait 3", "Return", "wait 0.5",
                "RightArrow", "RightArrow", "RightArrow", "RightArrow", "RightArrow", "RightArrow", "RightArrow", "Return", "wait 1",
                "Return", "text 13800138000", "Return", "RightArrow", "RightArrow", "RightArrow", "Return", "wait 1", "Return", "wait 1",
            }, job: "Register", editReplies: dir => File.Delete(Path.Combine(dir, "web", "users", "api", "ValidateCode", "RegCodeByPhone.txt")));

            Assert.Equal(2, run.Received.Count(r => r.Path == "users/api/ValidateCode/RegCodeByPhone"));
        }
    }

    /// <summary>Job 4: delete, un-delete and un-stick a role on SelectRole (1027-1029, 1041).</summary>
    public class SelectRoleTests
    {
        private static readonly string[] BankPassword = { "wait 0.5", "RightArrow", "Return", "text 123456", "Return", "RightArrow", "Return", "wait 1" };

        /// <summary>Delete role asks for the bank password and schedules the deletion (1027); the
        /// role then offers Cancel deletion (1029); Resolve jam sends 1041 after a confirmation.</summary>
        [Fact]
        public void DeletionIsScheduledThenCanceledAndStuckRoleResolved()
        {
            GameRun run = GameRun.Run(GameRun.LogIn
                .Concat(new[] { "RightArrow", "RightArrow", "RightArrow", "RightArrow", "UpArrow" }).Concat(BankPassword)
                .Concat(new[] { "RightArrow", "UpArrow" }).Concat(BankPassword)
                .Concat(new[] { "RightArrow", "RightArrow", "UpArrow", "wait 0.5", "RightArrow", "Return", "wait 1" }), job: "SelectRole");

            byte[] delete = Assert.Single(run.Requests(1027)).Binary;
            Assert.Equal(50001u, BitConverter.ToUInt32(delete, 0));
            Assert.Contains("e10adc3949ba59abbe56e057f20f883e", Encoding.UTF8.GetString(delete));
            Assert.Contains(run.Said, s => s.StartsWith("The role named Lanfeng can be deleted after "));
            Assert.Contains("Cancel deletion Button", run.Said);
            Assert.Single(run.Requests(1029));
            Assert.Contains("The deletion of Lanfeng has been canceled.", run.Said);
            Assert.Single(run.Requests(1041));
            Assert.Contains("Resolved", run.Said);
        }

        /// <summary>A role the server lets go at once (ConfirmDelSecs 0) is deleted after the
        /// confirmation (1028); with no role left the creation screen opens.</summary>
        [Fact]
        public void RoleFreeToGoIsDeletedAfterConfirmation()
        {
            GameRun run = GameRun.Run(GameRun.LogIn
                .Concat(new[] { "RightArrow", "RightArrow", "RightArrow", "RightArrow", "UpArrow" }).Concat(BankPassword)
                .Concat(new[] { "RightArrow", "Return", "wait 1" }), job: "SelectRoleDeleteNow");

            Assert.Contains("Lanfeng can be deleted immediately. Do you want to delete it?", run.Said);
            Assert.Single(run.Requests(1028));
            Assert.Contains("Lanfeng has been deleted.", run.Said);
            Assert.Contains("Please choose a faction", run.Said);
        }
    }

    /// <summary>Job 5: create a role (1003) and enter the world after the opening story.</summary>
    public class CreateRoleTests
    {
        /// <summary>Create a role: Chaoyin Lake (school 3), male, a name; 1003 carries them; the
        /// reply opens MyWorld and the story screen, whose end enters the world map (2530) and
        /// opens the task list (2401, Renwu).</summary>
        [Fact]
        public void CreatedRoleEntersTheWorld()
        {
            GameRun run = GameRun.Run(GameRun.LogIn.Concat(new[]
            {
                "RightArrow", "RightArrow", "UpArrow", "wait 0.5", "RightArrow", "RightArrow", "UpArrow", "wait 0.3",
                "UpArrow", "RightArrow", "RightArrow", "Return", "text Qingfeng", "Return", "RightArrow", "UpArrow", "wait 5",
                "RightArrow", "wait 0.5",
            }), job: "CreateRole");

            Assert.Contains("Selected Chaoyin Lake, Please select gender", run.Said);
            BinaryReader request = new BinaryReader(new MemoryStream(Assert.Single(run.Requests(1003)).Binary));
            Assert.Equal(3, request.ReadByte());
            Assert.Equal(1, request.ReadByte());
            Assert.Equal(50001, request.ReadInt32());
            Assert.Equal("5ebe2294ecd0e0f08eab7690d2a6ee69", request.ReadString());
            Assert.Equal("Qingfeng", request.ReadString());
            Assert.Single(run.Requests(2530));
            Assert.Single(run.Requests(2401));
            Assert.Contains(run.Said, s => s.StartsWith("Available Quests List, Empty."));
        }
    }

    /// <summary>Job 6: move a role of level 50 to another account (web code check, 1039).</summary>
    public class TransferRoleTests
    {
        [Fact]
        public void RoleMovesToTheTargetAccount()
        {
            GameRun run = GameRun.Run(GameRun.LogIn.Concat(new[]
            {
                "RightArrow", "RightArrow", "RightArrow", "RightArrow", "RightArrow", "RightArrow", "UpArrow", "wait 1",
                "RightArrow", "Return", "text 12345", "Return", "RightArrow", "Return", "text Yueying", "Return",
                "RightArrow", "UpArrow", "wait 0.5", "RightArrow", "RightArrow", "Return", "text 246810", "Return",
                "RightArrow", "Return", "text 123456", "Return", "RightArrow", "UpArrow", "wait 1", "RightArrow", "Return", "wait 1",
            }), job: "TransferRole");

            Assert.Contains("Verification code sent", run.Said);
            Assert.Contains("verCode=246810", Assert.Single(run.Received, r => r.Path == "users/game/bind/checkcode-old").Body);
            Assert.Contains("Are you sure you want to transfer role Lanfeng to target account 12345?", run.Said);
            BinaryReader request = new BinaryReader(new MemoryStream(Assert.Single(run.Requests(1039)).Binary));
            Assert.Equal(50001u, request.ReadUInt32());
            request.ReadString();
            Assert.Equal(1001u, request.ReadUInt32());
            Assert.Equal("e10adc3949ba59abbe56e057f20f883e", request.ReadString());
            Assert.Equal(12345u, request.ReadUInt32());
            Assert.Equal("Yueying", request.ReadString());
            Assert.Contains("Lanfeng has been transferred", run.Said);
        }
    }

    /// <summary>Job 7: the real-name form that SelectRole opens on Simplified Chinese systems.</summary>
    public class RealnameTests
    {
        /// <summary>An account without an ID number gets the form; the name and a valid ID number
        /// go to api/UserInfo/RealnameSubmit, and the server's date makes the player an adult.
        /// (System language Chinese, game language English from setting.ini.)</summary>
        [Fact]
        public void RealnameFormVerifiesTheIdNumber()
        {
            string folder = Directory.CreateTempSubdirectory("player-run-").FullName;
            File.WriteAllText(Path.Combine(folder, "setting.ini"), "[Normal]\nIsUseEnglish=1\n");
            GameRun run = GameRun.Run(GameRun.LogIn.Concat(new[]
            {
                "wait 1", "RightArrow", "RightArrow", "UpArrow", "wait 0.5",
                "RightArrow", "Return", "text Zhang San", "Return", "RightArrow", "Return", "text 11010519491231002X", "Return",
                "RightArrow", "UpArrow", "wait 1",
            }), job: "Realname", runFolder: folder, environment: new Dictionary<string, string> { ["LC_ALL"] = "zh_CN.UTF-8" });

            Assert.Contains(run.Said, s => s.StartsWith("You have not verified your real name yet."));
            Assert.Equal("userid=50001&pwd=5ebe2294ecd0e0f08eab7690d2a6ee69&fullname=Zhang+San&idno=11010519491231002X",
                Assert.Single(run.Received, r => r.Path == "api/UserInfo/RealnameSubmit").Body);
            Assert.Contains("Real-name verification successful", run.Said);
            Assert.Contains("You have passed real-name verification. You can close this interface to continue playing.", run.Said);
        }
    }

    /// <summary>Job 8: the Security screen (Setting, F3): bank password (1006) and phone binding (web).</summary>
    public class SecurityTests
    {
        /// <summary>Security speaks the bound phone from users/game/bind/info; Change Bank Password
        /// sends 1006 (MD5 hex, new then old); changing the phone checks the old one's code, sends a
        /// code to the new one and submits.</summary>
        [Fact]
        public void BankPasswordAndPhoneAreChanged()
        {
            GameRun run = GameRun.Run(GameRun.EnterWorld.Concat(new[]
            {
                "F3", "wait 1", "RightArrow", "RightArrow", "RightArrow", "RightArrow", "UpArrow", "wait 1",
                "RightArrow", "RightArrow", "RightArrow", "UpArrow", "wait 0.5",
                "RightArrow", "Return", "text oldbank", "Return", "RightArrow", "Return", "text newbank", "Return",
                "RightArrow", "Return", "text newbank", "Return", "RightArrow", "UpArrow", "wait 1",
                "LeftArrow", "LeftArrow", "LeftArrow", "LeftArrow", "UpArrow", "wait 0.3", "UpArrow", "wait 0.3",
                "RightArrow", "UpArrow", "wait 0.5", "LeftArrow", "Return", "text 1234", "Return", "RightArrow", "RightArrow", "UpArrow", "wait 0.5",
                "Return", "text 13900139000", "Return", "RightArrow", "Return", "text 13900139000", "Return",
                "RightArrow", "UpArrow", "wait 0.5", "RightArrow", "Return", "text 5678", "Return", "RightArrow", "UpArrow", "wait 1",
            }), job: "Security");

            GameServer.Request bank = Assert.Single(run.Requests(1006));
            Assert.Contains(new KeyValuePair<string, string>("password", "1c54e2b22bfbe1f67e32a2d5fd346af0"), bank.Fields);
            Assert.Contains(new KeyValuePair<string, string>("oldPassword", "f378ca0bfda01169b0c659ba9acd628e"), bank.Fields);
            Assert.Contains("Linked Phone: 13800138000, Click to change.", run.Said);
            Assert.Contains("verCode=1234", Assert.Single(run.Received, r => r.Path == "users/game/bind/checkcode-old").Body);
            Assert.Contains("strNew=13900139000", Assert.Single(run.Received, r => r.Path == "users/game/bind/sendcode-new").Body);
            Assert.Contains("code=5678", Assert.Single(run.Received, r => r.Path == "users/game/bind/submit").Body);
            Assert.Contains("Operation successful", run.Said);
        }
    }
}
