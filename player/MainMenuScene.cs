// The MainMenu scene, as the Unity editor would have saved it: the menu with its four buttons, the
// mode kept across scenes, the flow singleton and the music.
using UnityEngine;
using static Player.Build;

namespace Player
{
	public static class MainMenuScene
	{
		public static void Create()
		{
			GameObject canvas = UI("MenuCanvas", null);
			MenuController menu = Add<MenuController>(canvas);
			menu.LevelButton = Button("LevelButton", canvas.transform, menu.PlayLevel, new Vector2(540, 1100));
			menu.EndlessButton = Button("EndlessButton", canvas.transform, menu.PlayEndless, new Vector2(540, 900));
			menu.OriginalButton = Button("OriginalButton", canvas.transform, () => menu.StyleChoice(0), new Vector2(540, 1100), false);
			menu.TronButton = Button("TronButton", canvas.transform, () => menu.StyleChoice(1), new Vector2(540, 900), false);
			Add<ShowAdOnStart>(canvas);

			Add<ModeSelectController>(Obj("ModeSelectController"));
			Add<FlowSingleton>(Obj("FlowSingleton"));
			GameObject music = Obj("MusicManager");
			Add<MusicManager>(music).DefaultMusicAudioSource = Audio(music, Clip("Music"), true);
		}
	}
}
