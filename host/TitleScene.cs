// Scene 2: the title. BeginGameBoard (the first script) applies the sound settings and shows the
// cover and its buttons.
using UnityEngine;

static class TitleScene
{
    public static void Build()
    {
        BeginGameBoard title = Scene.S<BeginGameBoard>("BeginGameBoard");
        title.m_CoverImg.SetActive(false);
        title.m_ButtonBoard.SetActive(false);
        foreach (string name in new[] { "LevelGameButton", "InfiniteGameButton", "IntoSetGame" })
            Scene.S<BeginGameButton>("BeginGameBoard/m_ButtonBoard/" + name);
        Scene.Common();
        Scene.S<AppQuit>(Scene.Plain("AppQuit"));
    }
}
