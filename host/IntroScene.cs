// Scene 0: the story intro. BeginAnimation (the first script) loads the UI texts and the gamble
// table, fades the story in and out, then shows the cartoon and the skip button.
using UnityEngine;

static class IntroScene
{
    public static void Build()
    {
        BeginAnimation intro = Scene.S<BeginAnimation>("BeginAnimation");
        intro.m_CartoonObj.SetActive(false);
        Scene.Name(intro.m_SkipButton, "SkipButton").SetActive(false);
        Scene.S<SkipButton>("BeginAnimation/SkipButton");
        Scene.S<LevelButton>("LevelButton");
        Scene.Common(false);
    }
}
