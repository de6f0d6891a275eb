// The host's scene, services part: the icon ads (TjminiCtr) on Home and the chooser, the Home
// leaderboard button (GameCenterCtrl), and the analytics scene events (SceneEvent) on the Home
// root, the pause button (shown only while a level is played) and the Pause root.
using System.Linq;
using UnityEngine;

public static partial class Scene
{
	static partial void BuildServices()
	{
		var home = root(SceneCtrl.SceneName.Home);
		home.AddComponent<SceneEvent>().scene = SceneEvent.SceneID.Home;
		pause.gameObject.AddComponent<SceneEvent>().scene = SceneEvent.SceneID.Level;
		root(SceneCtrl.SceneName.Pause).AddComponent<SceneEvent>().scene = SceneEvent.SceneID.Pause;

		IconAd(home);
		IconAd(chooseLv);

		var board = Button("Bt_Leaderboard", home, null, "ShowLeaderboard");
		board.sendMessageTarget = board.gameObject;
		board.gameObject.AddComponent<GameCenterCtrl>();
	}

	/// <summary>The icon ad: a blank SpriteRenderer (off until an icon shows) with its Animator.</summary>
	static void IconAd(GameObject parent)
	{
		var icon = Obj("Tjmini", parent);
		var sprite = icon.AddComponent<SpriteRenderer>();
		sprite.enabled = false;
		icon.AddComponent<Animator>();
		icon.AddComponent<TjminiCtr>().tjminiSprite = sprite;
	}
}

public static partial class Show
{
	static partial void ShowServices()
	{
		var icons = Resources.FindObjectsOfTypeAll(typeof(TjminiCtr)).Cast<TjminiCtr>()
			.Where(t => t.gameObject.activeInHierarchy && t.tjminiSprite.enabled);
		System.Console.WriteLine("scene event " + SceneEvent.CurrentScene + "  icon ads: " + string.Join(", ", icons.Select(t => t.transform.parent.name)));
	}
}
