using Protocol;
using UnityEngine;
using Xunit;

namespace Jobs
{
    public class Job05_LocalizeTests
    {
        [Fact]
        public void EnglishTextLoadsAndAnUnknownLanguageKeepsIt()
        {
            GameBoot.Boot();
            TestEnv.Frames(1);
            Localization loc = Localization.instance;
            try
            {
                loc.currentLanguage = "English";
                Assert.Equal("English", loc.currentLanguage);
                // Setting the language also saves it in PlayerPrefs under "Language".
                Assert.Equal("English", PlayerPrefs.GetString("Language"));
                Assert.Equal("You have been disconnected by the server.", loc.Get("ServerKickOff"));
                Assert.Equal("Request timed out.", loc.Get("  MsgTimeOut "));    // looked up trimmed
                Assert.Equal(" NoSuchKey ", loc.Get(" NoSuchKey "));              // a miss gives the key back
                // Two keys start with "TipsFormat_".
                Assert.Equal(2, loc.GetPrefixCount("TipsFormat_"));
                Assert.Equal("Success", ssUtil.GetTipsString(new PromptInfo { wID = 0 }));
                Assert.Equal("Error 42", ssUtil.GetTipsString(new PromptInfo { wID = 42 }));   // no format: the generic tip

                loc.currentLanguage = "Klingon";                                  // no text anywhere
                // An unknown language leaves English in place and its text still loaded.
                Assert.Equal("English", loc.currentLanguage);
                Assert.Equal("Internal error.", loc.Get("InternalError"));
            }
            finally
            {
                // Later tests start in English.
                loc.startingLanguage = "English";
            }
        }

        [Fact]
        public void ADownloadedLanguageIsFoundAfterSwitchingAwayAndBack()
        {
            GameBoot.Boot();
            TestEnv.Frames(1);
            Localization loc = Localization.instance;
            try
            {
                loc.currentLanguage = "English";
                // Saves the text for German with version 3. Switching away and back then forces it
                // to be read from disk.
                Localization.SaveAndLoadLanguage(System.Text.Encoding.UTF8.GetBytes("Hello = Hallo\n"), "German", 3);
                loc.currentLanguage = "English";
                loc.currentLanguage = "German";                                   // read back from Config/German
                Assert.Equal("German", loc.currentLanguage);
                Assert.Equal("Hallo", loc.Get("Hello"));
                Assert.Equal(3, Localization.GetLanguageVersion("German"));
            }
            finally
            {
                // The saved text and the prefs key named after the language are removed, so no
                // other test finds German.
                System.IO.Directory.Delete(Utility.LocalStoragePath + "/Config/German", true);
                PlayerPrefs.DeleteKey("German");
                loc.currentLanguage = "English";
                loc.startingLanguage = "English";
            }
        }

        [Fact]
        public void LanguageIdsFollowTheLanguageTableAndFallBackToEnglish()
        {
            for (int i = 0; i < ssUtil.languages.Length; i++)
            {
                // Language ids are indices into the languages table and round-trip both ways.
                Assert.Equal((ENMLANGUAGE)i, ssUtil.GetLanguageID(ssUtil.languages[i]));
                Assert.Equal(ssUtil.languages[i], ssUtil.GetLanguageStr((ENMLANGUAGE)i));
            }
            Assert.Equal("English", ssUtil.GetLanguageStr(ENMLANGUAGE.ENM_LANGUAGE_ENGLISH));
            Assert.Equal("English", ssUtil.GetLanguageStr(ssUtil.GetLanguageID("Klingon")));
            Assert.Equal("English", ssUtil.GetLanguageStr(ssUtil.GetLanguageID(null)));
            // One past the end of the table falls back to English.
            Assert.Equal("English", ssUtil.GetLanguageStr((ENMLANGUAGE)ssUtil.languages.Length));
        }
    }
}
