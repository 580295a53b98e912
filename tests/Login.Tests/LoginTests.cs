/*
 * Round-trip tests of the auth file, the option file and the word files. Most tests work in a
 * fresh temp folder from NewFolder. RegisterAndReload saves encoded credentials and reads them
 * back into a new AuthenticateManager, so every login check passes through the file. The
 * option-choice test and the word-file test use SharedInstance's real AppDataPath and DataPath;
 * the option test restores whatever option file was there before it ran.
 */
using System;
using System.IO;
using System.Text;
using Lorvolin.Bus.AdminConsole.AcCommon;
using Lorvolin.Bus.AdminConsole.AcWpfControl;
using Xunit;

namespace Login.Tests
{
    /// <summary>The non-WPF classes the login tool (001) rests on: auth file, options and word files.</summary>
    public class LoginTests
    {
        private static string NewFolder()
        {
            // A random file name makes each folder new, so one test's auth or option file never
            // turns up in another test.
            string dir = Path.Combine(Path.GetTempPath(), "login-test-" + Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>Registration (as MainModel.SetItemData_EntryLoginUserView) and a later login (LoadAuthData).</summary>
        private static AuthenticateManager RegisterAndReload(string dir, string user, string pass)
        {
            var mgr = new AuthenticateManager();
            var data = new AuthenticationDataClass();
            // Both fields are encoded by the same manager; the plain strings are never written.
            data.TORVEZA.User = mgr.EncodeUserPass(user);
            data.TORVEZA.Password = mgr.EncodeUserPass(pass);
            Assert.True(data.Save(dir));

            // A separate data object has to find and load the file, so the result depends only on
            // what Save wrote.
            var loaded = new AuthenticationDataClass();
            Assert.True(loaded.ExistFile(dir));
            Assert.True(loaded.Load(dir));
            // The returned manager holds the encoded pair exactly as stored, which is what
            // CheckAuthentication compares against.
            return new AuthenticateManager { ToolUser = loaded.TORVEZA.User, ToolPass = loaded.TORVEZA.Password };
        }

        [Fact]
        public void RegisteredUserLogsInFromTheFileAndWrongPasswordIsRefused()
        {
            string dir = NewFolder();
            // The password contains a space and a comma, so the test also shows these characters
            // survive encoding and the file.
            AuthenticateManager mgr = RegisterAndReload(dir, "admin", "pa ss,1");

            Assert.True(mgr.CheckAuthentication("admin", "pa ss,1"));
            Assert.False(mgr.CheckAuthentication("admin", "pa ss,2"));
            Assert.False(mgr.CheckAuthentication("other", "pa ss,1"));
            Assert.DoesNotContain("pa ss", File.ReadAllText(Path.Combine(dir, AuthenticationDataClass.FILENAME)));
            // The admin console gets the encoded pair on its command line and decodes it.
            Assert.Equal("admin", mgr.DecodeUserPass(mgr.ToolUser));
            // The plain password had a space, but its encoded form has none.
            Assert.DoesNotContain(" ", mgr.ToolPass);
        }

        [Fact]
        public void FailuresNeverUnlockAndTheRightPasswordStillWorksAfterTen()
        {
            // MainModel.ToolAuthentication counts the failures (3rd: offer initialize, 10th: tool end);
            // the manager it rests on must refuse every wrong try and keep no state of its own.
            AuthenticateManager mgr = RegisterAndReload(NewFolder(), "admin", "secret");
            // Ten wrong tries match the tenth-failure limit; the right password must still pass
            // afterwards.
            for (int i = 1; i <= 10; i++)
            {
                Assert.False(mgr.CheckAuthentication("admin", "wrong" + i));
            }
            Assert.True(mgr.CheckAuthentication("admin", "secret"));

            // These asserts pin the enum numbering: SUCCESS is 0, NOTUSER lies outside 0 to 2, and
            // the failure names are aliases of NOTUSER, NOTAUTHORITY and TOOLEND.
            Assert.Equal(0, (int)AcWpfDefine.AuthResult.SUCCESS);
            Assert.DoesNotContain((int)AcWpfDefine.AuthResult.NOTUSER, new[] { 0, 1, 2 });
            Assert.Equal(AcWpfDefine.AuthResult.NOTUSER, AcWpfDefine.AuthResult.AuthFailure);
            Assert.Equal(AcWpfDefine.AuthResult.NOTAUTHORITY, AcWpfDefine.AuthResult.AuthFailure3th);
            Assert.Equal(AcWpfDefine.AuthResult.TOOLEND, AcWpfDefine.AuthResult.AuthFailure10th);
        }

        [Fact]
        public void BrokenOrMissingAuthDataIsRefused()
        {
            string dir = NewFolder();
            var data = new AuthenticationDataClass();
            Assert.False(data.ExistFile(dir));
            Assert.False(data.Load(dir));

            // The XML is cut off with an unclosed tag; Load must return false rather than throw.
            File.WriteAllText(Path.Combine(dir, AuthenticationDataClass.FILENAME), "<auth_data><TORVEZA>");
            Assert.False(data.Load(dir));
            data.DeleteFile(dir);
            Assert.False(data.ExistFile(dir));

            // Empty credentials are refused by a manager that has nothing loaded.
            Assert.False(new AuthenticateManager().CheckAuthentication("", ""));
            // Text that EncodeUserPass did not produce makes DecodeUserPass throw; any exception
            // type passes.
            Assert.ThrowsAny<Exception>(() => new AuthenticateManager().DecodeUserPass("not encoded"));
        }

        [Fact]
        public void OptionsSurviveSaveAndLoadAndABrokenFileIsReported()
        {
            string dir = NewFolder();
            // Each field is set so that its read-back below can be compared against a known value.
            var saved = new OptionDataClass { Language = 1, ThemeColor = 1, FontSizeType = 2, VersionUpCheck = false, SendAnonData = true };
            saved.Log.LogMaxCnt = 7;
            Assert.True(saved.Save(dir));

            var loaded = new OptionDataClass();
            Assert.True(loaded.IsExistFile(dir));
            Assert.True(loaded.Load(dir));
            Assert.Equal(1, loaded.Language);
            Assert.Equal(1, loaded.ThemeColor);
            Assert.Equal(2, loaded.FontSizeType);
            Assert.False(loaded.VersionUpCheck);
            Assert.True(loaded.SendAnonData);
            Assert.Equal(7, loaded.Log.LogMaxCnt);

            // A file that is not XML makes Load return false and leaves ErrMessage filled.
            File.WriteAllText(Path.Combine(dir, OptionDataClass.FILENAME), "not xml");
            Assert.False(loaded.Load(dir));
            Assert.NotEmpty(loaded.ErrMessage);
        }

        [Fact]
        public void OptionChoicesOfTheLoginWindowsAreSavedForTheNextStart()
        {
            string file = Path.Combine(SharedInstance.AppDataPath, OptionDataClass.FILENAME);
            // The existing option file's bytes are kept so the finally block can put them back; if
            // there was no file, the test's file is deleted instead.
            byte[] before = File.Exists(file) ? File.ReadAllBytes(file) : null;
            Directory.CreateDirectory(SharedInstance.AppDataPath);
            try
            {
                var model = new Lorvolin.Bus.AdminConsole.Login.MainModel();
                // The asserts below tie ItemID 9 to VersionUpCheck and ItemID 10 to SendAnonData.
                model.SetSaveOptionInfo(new System.Collections.Generic.List<ViewItemData>
                {
                    new ViewItemData { ItemID = 9, Value = false },
                    new ViewItemData { ItemID = 10, Value = true },
                });

                var loaded = new OptionDataClass();
                Assert.True(loaded.Load(SharedInstance.AppDataPath));
                Assert.False(loaded.VersionUpCheck);
                Assert.True(loaded.SendAnonData);
            }
            finally
            {
                if (before != null) File.WriteAllBytes(file, before); else File.Delete(file);
            }
        }

        [Fact]
        public void ShippedWordFilesHoldEveryWordTheLoginToolShows()
        {
            string[] files =
            {
                Path.Combine(SharedInstance.DataPath, "words_TORVEZA.csv"),
                Path.Combine(SharedInstance.DataPath, "words_MNT.csv"),
                Path.Combine(SharedInstance.DataPath, "words_Common.csv"),
            };
            int[] ids = { 13020007, 13020008, 140000019, 13020009, 11130047, 13020010, 13020006, 11140019, 13030005, 11000000 };
            // Every LanguageType value must give a non-empty word for each id, loading from the
            // three shipped files.
            foreach (WordingCtrl.LanguageType lang in Enum.GetValues(typeof(WordingCtrl.LanguageType)))
            {
                var words = new WordingCtrl();
                words.LoadFile((int)lang, files);
                foreach (int id in ids)
                {
                    Assert.NotEqual(string.Empty, words.GetWord(id));
                }
            }

            var english = new WordingCtrl();
            english.LoadFile((int)WordingCtrl.LanguageType.English, files);
            // One full English text is checked exactly, not only for being non-empty.
            Assert.Equal("An error occurred while starting AdminConsole. Uninstall it, then install it again.", english.GetWord(13020009));
        }

        [Fact]
        public void WordFileRulesFallbackFirstFileWinsAndMissingFilesAreSkipped()
        {
            string dir = NewFolder();
            string first = Path.Combine(dir, "a.csv");
            string second = Path.Combine(dir, "b.csv");
            // Word 1's English field is quoted, with a comma and doubled quotes, and reads back
            // as: one, "1". Word 2's English field is empty.
            File.WriteAllText(first, "ID,Japanese,English\n1,一,\"one, \"\"1\"\"\"\n2,二,\n", Encoding.UTF8);
            File.WriteAllText(second, "ID,Japanese,English\n1,x,x\n3,三,three\nbad,line\n", Encoding.UTF8);

            var words = new WordingCtrl();
            // The missing middle file is skipped. For id 1 the first file wins over the second
            // file's x. Id 2 falls back to its Japanese text. Id 3 comes only from the second
            // file. The line "bad,line" raises no error. The unknown id 4 gives an empty string.
            words.LoadFile((int)WordingCtrl.LanguageType.English, new[] { first, Path.Combine(dir, "missing.csv"), second });
            Assert.Equal("one, \"1\"", words.GetWord(1));
            Assert.Equal("二", words.GetWord(2));
            Assert.Equal("three", words.GetWord(3));
            Assert.Equal(string.Empty, words.GetWord(4));
        }
    }
}
