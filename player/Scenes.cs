// The scenes the scripts load, built in code in place of Unity's scene files: a camera, a main object
// with the scene's script and an AudioListener, and each object that the script's public fields name,
// named after the field without obj_. Nothing is rendered; sprites are blank placeholders.
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Scenes
{
	public static void Register()
	{
		Host.Register("Welcome", () => Main<WelcomeMain>().gameObject.AddComponent<ChckOfficial>());
		Host.Register("HomePage", () =>
		{
			HomePageMain s = Main<HomePageMain>();
			s.obj_ExitPanel = Exit();
			s.obj_AudiosManage = Audios();
			Fill(s, "BtStart BtRankingList BtShare BtSound BtHelp", "");
			s.obj_IconError.SetActive(false);
		});
		Host.Register("SelectSchema", () =>
		{
			SelectSchemaMain s = Main<SelectSchemaMain>();
			s.obj_ExitPanel = Exit();
			s.obj_AudiosManage = Audios();
			Fill(s, "BtBack SelectSchema_2 SelectSchema_3 SelectSchema_4 BtArcadeSchema BtZanSchema", "");
		});
		Host.Register("RankingList", () =>
		{
			RankingListMain s = Main<RankingListMain>();
			s.obj_ExitPanel = Exit();
			s.obj_AudiosManage = Audios();
			foreach (FieldInfo f in typeof(RankingListMain).GetFields().Where(f => f.Name.StartsWith("obj_TextCell")))
			{
				GameObject cell = new GameObject(f.Name.Substring(4));
				Fill(cell.AddComponent<TextCell>(), "", "Text1 Text2 Text3", cell.transform);
				f.SetValue(s, cell);
			}
			Fill(s, "BtBack BtSchema2 BtSchema3 BtSchema4 BtSchemaModel1 BtSchemaModel2", "");
			s.obj_BtSchema3.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0.003f);
			s.obj_BtSchema4.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0.003f);
			Tab(s.obj_BtSchemaModel1, "text_local_up");
			Tab(s.obj_BtSchemaModel2, "text_world");
		});
		Host.Register("Help", () =>
		{
			HelpMain s = Main<HelpMain>();
			s.obj_ExitPanel = Exit();
			s.obj_AudiosManage = Audios();
			Fill(s, "BtLast BtNext BtOK", "");
		});
	}

	static T Main<T>() where T : MonoBehaviour
	{
		GameObject camera = new GameObject("Camera");
		camera.AddComponent<Camera>();
		camera.transform.position = new Vector3(0, 0, -10);
		GameObject main = new GameObject("Main");
		main.AddComponent<AudioListener>();
		return main.AddComponent<T>();
	}

	/// <summary>Gives each GameObject field still empty an object of its name: a button, a text, or else a sprite.</summary>
	static void Fill(MonoBehaviour script, string buttons, string texts, Transform parent = null)
	{
		foreach (FieldInfo f in script.GetType().GetFields().Where(f => f.FieldType == typeof(GameObject) && f.GetValue(script) == null))
		{
			string name = f.Name.Replace("obj_", "");
			GameObject o = new GameObject(name);
			o.transform.parent = parent;
			if (texts.Split(' ').Contains(name))
				o.AddComponent<tk2dTextMesh>();
			else
				o.AddComponent<tk2dSprite>();
			if (buttons.Split(' ').Contains(name))
				o.AddComponent<tk2dButton>();
			f.SetValue(script, o);
		}
	}

	static void Tab(GameObject button, string sprite)
	{
		tk2dButton b = button.GetComponent<tk2dButton>();
		b.buttonDownSprite = b.buttonPressedSprite = b.buttonUpSprite = sprite;
		b.UpdateSpriteIds();
	}

	static GameObject Audios()
	{
		GameObject o = new GameObject("AudiosManage");
		AudiosManage audios = o.AddComponent<AudiosManage>();
		foreach (FieldInfo f in typeof(AudiosManage).GetFields().Where(f => f.FieldType == typeof(AudioSource)))
		{
			GameObject source = new GameObject(f.Name);
			source.transform.parent = o.transform;
			f.SetValue(audios, source.AddComponent<AudioSource>());
		}
		return o;
	}

	static GameObject Exit()
	{
		GameObject o = new GameObject("ExitPanel");
		o.AddComponent<tk2dSprite>();
		Fill(o.AddComponent<ExitPanel>(), "bt1 bt2", "", o.transform);
		o.SetActive(false);
		return o;
	}
}
