// The scenes the scripts load, built in code in place of Unity's scene files: a camera, a main object
// with the scene's script and an AudioListener, and each object that the script's public fields name,
// named after the field without obj_. Nothing is rendered; sprites are blank placeholders.
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Builds each scene's objects in code when Host loads that scene; every build starts from the
/// empty world that Host.Load leaves after unloading.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		// The Welcome scene has no fields to fill; ChckOfficial runs beside WelcomeMain on the
		// same main object.
		Host.Register("Welcome", () => MainObject<WelcomeMain>().gameObject.AddComponent<ChckOfficial>());
		Host.Register("HomePage", () =>
		{
			HomePageMain s = MainObject<HomePageMain>();
			// Exit() and Audios() are matched by object name, so fields named obj_ExitPanel and
			// obj_AudiosManage receive them. The other listed names become sprites with a
			// tk2dButton.
			Fill(s, "BtStart BtRankingList BtShare BtSound BtHelp", "", null, Exit(), Audios());
			// Hide reads the field and casts it, so it must come after Fill; a field that is still
			// null would throw.
			Hide(s, "IconError");
		});
		Host.Register("SelectSchema", () =>
		{
			SelectSchemaMain s = MainObject<SelectSchemaMain>();
			Fill(s, "BtBack SelectSchema_2 SelectSchema_3 SelectSchema_4 BtArcadeSchema BtZanSchema", "", null, Exit(), Audios());
		});
		Host.Register("RankingList", () =>
		{
			RankingListMain s = MainObject<RankingListMain>();
			// The cells are made before the main Fill, which skips fields that already hold a
			// value. Substring(4) drops the four-character obj_ prefix, so obj_TextCell1 becomes
			// an object named TextCell1.
			foreach (FieldInfo f in typeof(RankingListMain).GetFields().Where(f => f.Name.StartsWith("obj_TextCell")))
			{
				GameObject cell = new GameObject(f.Name.Substring(4));
				Fill(cell.AddComponent<TextCell>(), "", "Text1 Text2 Text3", cell.transform);
				f.SetValue(s, cell);
			}
			Fill(s, "BtBack BtSchema2 BtSchema3 BtSchema4 BtSchemaModel1 BtSchemaModel2", "", null, Exit(), Audios());
			// GetComponent relies on the tk2dSprite that Fill added just above.
			s.obj_BtSchema3.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0.003f);
			s.obj_BtSchema4.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0.003f);
			Tab(s.obj_BtSchemaModel1, "text_local_up");
			Tab(s.obj_BtSchemaModel2, "text_world");
		});
		Host.Register("Help", () =>
		{
			HelpMain s = MainObject<HelpMain>();
			Fill(s, "BtLast BtNext BtOK", "", null, Exit(), Audios());
		});
		Host.Register("Game", () =>
		{
			GameMain s = MainObject<GameMain>();
			// These three fields are set before Fill so that it leaves them alone; their scripts
			// are added further down.
			s.obj_ArcadeSchema = new GameObject("ArcadeSchema");
			s.obj_ZanSchema = new GameObject("ZanSchema");
			s.obj_PausePanel = new GameObject("PausePanel");
			Fill(s, "GameOver BtPause", "", null, Exit(), Audios());
			Hide(s, "GameOver");
			GameObject wrongIcon = Prefab<WrongIcon>("WrongIcon");
			wrongIcon.AddComponent<tk2dSprite>();
			// The order matters here: obj_AudiosManage, obj_StartPrompt and obj_GameOver are only
			// set by the Fill above. Both rounds share these same six objects by name.
			GameObject[] shared = { s.obj_AudiosManage, s.obj_StartPrompt, s.obj_GameOver, Prefab<MoveCell>("MoveCell"), Prefab<PromptNow>("DigitalPrompt"), wrongIcon };
			Round(s.obj_ArcadeSchema.AddComponent<ArcadeSchemaMain>(), shared);
			Round(s.obj_ZanSchema.AddComponent<ZanSchemaMain>(), shared);
			// The pause buttons hang under the panel, and the panel reuses the scene's single
			// AudiosManage.
			Fill(s.obj_PausePanel.AddComponent<GamePause>(), "BtPause1 BtPause2 BtPause3", "", s.obj_PausePanel.transform, s.obj_AudiosManage);
			s.obj_PausePanel.SetActive(false);
		});
		Host.Register("GameOver", () =>
		{
			GameOverMain s = MainObject<GameOverMain>();
			Fill(s, "BtBack BtHome BtResume BtShare", "DoubleHitText ErrorText RightText ScoreText", null, Exit(), Audios());
			Hide(s, "BtHome BtResume BtShare DoubleHitText ErrorText RightText ScoreText");
		});
	}

	/// <summary>A round object, inactive until GameMain shows it, with its own panels, texts and bar.</summary>
	static void Round(MonoBehaviour round, GameObject[] shared)
	{
		// The two texts and any other unset objects become children of the round's own object.
		Fill(round, "", "ShowScoreText ShowTimeText", round.transform, shared);
		Hide(round, "Model2Panel Model3Panel Model4Panel");
		round.gameObject.SetActive(false);
	}

	/// <summary>An object kept out of the scene for Instantiate, with its script's children.</summary>
	static GameObject Prefab<T>(string name) where T : MonoBehaviour
	{
		GameObject o = new GameObject(name);
		// Every prefab script gets a Digital text child, if it has such a field. Host.Prefab then
		// takes the whole tree out of the scene so that Instantiate can copy it.
		Fill(o.AddComponent<T>(), "", "Digital", o.transform);
		Host.Prefab(o);
		return o;
	}

	static T MainObject<T>() where T : MonoBehaviour
	{
		// The camera is placed at z -10, in front of the scene.
		GameObject camera = new GameObject("Camera");
		camera.AddComponent<Camera>();
		camera.transform.position = new Vector3(0, 0, -10);
		GameObject main = new GameObject("Main");
		// Host.Frame prints sounds as muted unless an active object carries an AudioListener.
		main.AddComponent<AudioListener>();
		return main.AddComponent<T>();
	}

	/// <summary>
	/// Gives each GameObject field still empty the shared object of its name, or a new one: a button, a
	/// text (in front of its parent), or else a sprite.
	/// </summary>
	static void Fill(MonoBehaviour script, string buttons, string texts, Transform parent = null, params GameObject[] shared)
	{
		// Only GameObject fields that are still null are filled, so values set earlier are kept.
		foreach (FieldInfo f in script.GetType().GetFields().Where(f => f.FieldType == typeof(GameObject) && f.GetValue(script) == null))
		{
			string name = f.Name.Replace("obj_", "");
			// The first shared object whose name equals the field name wins; a field with no match
			// gets a new object.
			GameObject o = shared.FirstOrDefault(x => x.name == name);
			if (o != null)
			{
				f.SetValue(script, o);
				continue;
			}
			o = new GameObject(name);
			o.transform.parent = parent;
			// A name listed in both strings gets a text mesh and a button, but no sprite.
			if (texts.Split(' ').Contains(name))
			{
				o.AddComponent<tk2dTextMesh>();
				o.transform.localPosition = new Vector3(0, 0, -0.1f);
			}
			else
				o.AddComponent<tk2dSprite>();
			// An empty list splits into a single empty name, which matches no field.
			if (buttons.Split(' ').Contains(name))
				o.AddComponent<tk2dButton>();
			f.SetValue(script, o);
		}
	}

	/// <summary>
	/// Each name gets obj_ put back in front of it; a field that is missing or unset throws.
	/// </summary>
	static void Hide(MonoBehaviour script, string names)
	{
		foreach (string name in names.Split(' '))
			((GameObject)script.GetType().GetField("obj_" + name).GetValue(script)).SetActive(false);
	}

	static void Tab(GameObject button, string sprite)
	{
		tk2dButton b = button.GetComponent<tk2dButton>();
		// All three states show the same sprite, and UpdateSpriteIds copies the up sprite onto the
		// tk2dSprite.
		b.buttonDownSprite = b.buttonPressedSprite = b.buttonUpSprite = sprite;
		b.UpdateSpriteIds();
	}

	static GameObject Audios()
	{
		GameObject o = new GameObject("AudiosManage");
		AudiosManage audios = o.AddComponent<AudiosManage>();
		// Each AudioSource field gets a child object named after that field.
		foreach (FieldInfo f in typeof(AudiosManage).GetFields().Where(f => f.FieldType == typeof(AudioSource)))
		{
			GameObject source = new GameObject(f.Name);
			source.transform.parent = o.transform;
			f.SetValue(audios, source.AddComponent<AudioSource>());
		}
		return o;
	}

	/// <summary>
	/// Each scene builds its own exit panel, which stays inactive until it is shown. Its bt1 and
	/// bt2 buttons are parented under it.
	/// </summary>
	static GameObject Exit()
	{
		GameObject o = new GameObject("ExitPanel");
		o.AddComponent<tk2dSprite>();
		Fill(o.AddComponent<ExitPanel>(), "bt1 bt2", "", o.transform);
		o.SetActive(false);
		return o;
	}
}
