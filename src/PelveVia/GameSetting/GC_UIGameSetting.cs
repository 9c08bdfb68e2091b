/*
 * Shows and edits the saved game settings. Start titles the window and each control from the
 * localization dictionary, loads the current values from GC.GameSetting.Setting, and only then
 * subscribes to changes. A sound or music toggle writes its value back, applies it to
 * GC.Director.Sound at once and saves. A language choice is saved but not applied. FormDel
 * releases the language control before the form itself.
 */
using PelveVia.UI;
using PelveVia.Director;

namespace PelveVia.GameSetting
{
    /// <summary>
    /// The game setting form.
    /// </summary>
    public class GC_UIGameSetting : GC_UIForm
    {
        public GC_UICheck soundEffectCheck;
        public GC_UICheck backgroundMusicCheck;
        public GC_UILanguageCheck languageCheck;

        void Start()
        {
            Window.ActiveCloseBtn = true;
            Window.WindowTitle = GC.Localization.Dict.GetDictByTag("setting.title");

            // The checks are set before they are listened to, since setting Check raises changeListener.
            soundEffectCheck.Title = GC.Localization.Dict.GetDictByTag("setting.soundEffect");
            soundEffectCheck.Check = GC.GameSetting.Setting.soundEffect;
            soundEffectCheck.changeListener += Check_ChangeListener;

            backgroundMusicCheck.Title = GC.Localization.Dict.GetDictByTag("setting.backgroundMusic");
            backgroundMusicCheck.Check = GC.GameSetting.Setting.backgroundMusic;
            backgroundMusicCheck.changeListener += Check_ChangeListener;

            languageCheck.Title = GC.Localization.Dict.GetDictByTag("setting.language");
            languageCheck.Init(GC.GameSetting.Setting.language);
            languageCheck.ChoosedListener += Language_ChoosedListener;
        }

        private void Check_ChangeListener(GC_UICheck e)
        {
            // Any check that is not soundEffectCheck is taken to be the music check, since only
            // these two checks share this handler.
            if (e == soundEffectCheck)
            {
                GC.GameSetting.Setting.soundEffect = e.Check;
                GC.Director.Sound.SoundActive = e.Check;
            }
            else
            {
                GC.GameSetting.Setting.backgroundMusic = e.Check;
                if (e.Check)
                {
                    // Turning music on starts the "Loop Home" track, looped at half volume with a
                    // fade-in; turning it off stops every music sound.
                    GC_Sound m = GC.Director.Sound.AddSound("Loop Home", GC_SoundType.Music);
                    m.Loop = true;
                    m.Volume = 0.5f;
                    m.FadeIn();
                }
                else
                {
                    GC.Director.Sound.StopAllMusic();
                }
            }
            // Every toggle is saved at once, one save per change.
            GC.GameSetting.Save();
        }

        private void Language_ChoosedListener(GC_UILanguageCheck e, string language)
        {
            // GC_Dict loads once, so the new language shows from the next start.
            GC.GameSetting.Setting.language = language;
            GC.GameSetting.Save();
        }

        public override void FormDel()
        {
            languageCheck.Del();
            base.FormDel();
        }
    }
}
