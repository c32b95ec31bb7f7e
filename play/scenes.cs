// The build's two scenes, made from the game's classes with their public fields set as Unity's
// Inspector would: 0, the main menu, and 1, the mission that weapon selection loads.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class scenes
{
	/// <summary>
	/// Clearing first keeps main_menu at build index 0 and the mission at 1, which host.start and a
	/// "load 1" rely on, even if register runs twice.
	/// </summary>
	public static void register()
	{
		SceneManager.scenes.Clear();
		SceneManager.scenes.Add(("main_menu", main_menu));
		SceneManager.scenes.Add(("1", mission));
	}

	static GameObject obj(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
	{
		// The constructor already adds g to Engine.objects; scenes are built while Engine.loading
		// is set, so SetActive here wakes nothing, and LoadScene enables the active roots
		// afterwards.
		var g = new GameObject(name) { tag = tag };
		g.transform.parent = parent?.transform;
		g.SetActive(active);
		return g;
	}

	/// <summary>
	/// Inactive, so its scripts and children get Awake and OnEnable only when a script's
	/// SetActive(true) shows it.
	/// </summary>
	static GameObject panel(string name, GameObject parent = null) => obj(name, parent, false);

	static Text text(string name, GameObject parent, string value = "")
	{
		var t = obj(name, parent).AddComponent<Text>();
		t.text = value;
		return t;
	}

	static Image image(string name, GameObject parent) => obj(name, parent).AddComponent<Image>();

	// A prefab is an asset, not an object of the scene.
	static GameObject prefab(string name)
	{
		var g = new GameObject(name);
		// Kept out of Engine.objects, it gets no Start or Update, can't be found by name and
		// survives scene loads; Instantiate's copies are in the scene.
		Engine.objects.Remove(g);
		return g;
	}

	// Each GameObject field gets an inactive panel of the field's name.
	static void panels(Component owner, GameObject parent = null)
	{
		// Only public fields count; with parent null, as for the menu, each panel is a root.
		foreach (var f in owner.GetType().GetFields().Where(f => f.FieldType == typeof(GameObject)))
			f.SetValue(owner, panel(f.Name, parent));
	}

	static void main_menu()
	{
		obj("Main Camera", tag: "MainCamera").AddComponent<Camera>();
		var menu = obj("menu").AddComponent<main_menu_1>();
		panels(menu);
		obj("music_btn", menu.setting_menu_panel);
		obj("sound_btn", menu.setting_menu_panel);

		var selection = menu.Weapon_Selection;
		var weapons = selection.AddComponent<weapon_selection>();
		// Six guns, gun_0 to gun_5; only 1 to 5 get a price text of (i - 1) * 100, so gun_1 reads
		// 0 and gun_5 reads 400.
		weapons.guns = Enumerable.Range(0, 6).Select(i => panel("gun_" + i, selection)).ToArray();
		for (int i = 1; i < 6; i++)
			text("price_" + i, weapons.guns[i], ((i - 1) * 100).ToString());
		weapons.total_coins_text = text("coins_text", selection);
		weapons.not_enough_coinobj = panel("not_enough_coins", selection);
		weapons.level_sel_panel = menu.level_selection_panel;
		weapons.store_panel = menu.store_panel;
		weapons.mission_panel = menu.mission_selection_panel;
		// The loading panel is a root, so hiding the selection panel doesn't hide it.
		weapons.loading_panel = loading(menu.header);

		value(show_values.value_type.coins, menu.header);
		value(show_values.value_type.airstrike, menu.header);
		value(show_values.value_type.medic, menu.header);
		value(show_values.value_type.stars, menu.level_selection_panel);

		var item = text("air_strike_price", menu.store_panel);
		var meta = item.gameObject.AddComponent<purchase_meta>();
		meta.text_label = item;
		meta.price = 100;
		meta.number_of_items_for_airstrike = meta.number_of_items = 3;

		var store_links = obj("links");
		store_links.AddComponent<links>();
		store_links.AddComponent<remote_more_games>();
		obj("share").AddComponent<Share>();
		ads();
	}

	static void value(show_values.value_type type, GameObject parent)
	{
		var t = text(type + "_value", parent);
		var shown = t.gameObject.AddComponent<show_values>();
		shown.text = t;
		shown.type = type;
	}

	static GameObject loading(GameObject header)
	{
		var p = panel("loading_panel");
		var l = p.AddComponent<loading_text>();
		l.loading_string = text("loading_string", p);
		l.percentage_loaded = text("percentage_loaded", p);
		l.loading_bar = image("loading_bar", p);
		l.objs = new GameObject[0];
		l.header = header;
		return p;
	}

	static void ads()
	{
		var g = obj("ads", tag: "ads_obj");
		// The three scripts share one object, so the SendMessage in ads_calling.rotate_ads reaches
		// the other two and its GetComponent finds the AdMob script.
		var admob = g.AddComponent<admob_ads_implementation>();
		admob.banner_string = "banner_unit";
		admob.inst_string1 = "interstitial_unit_1";
		admob.inst_string2 = "interstitial_unit_2";
		g.AddComponent<unity_ads_calling>();
		g.AddComponent<ads_calling>();
	}

	static void mission()
	{
		var camera = obj("Main Camera", tag: "MainCamera");
		camera.AddComponent<Camera>();
		// The camera looks down from y = 20, so a click at screen (20, 20) falls on the barrel at
		// world (20, 0, 20).
		camera.transform.position = new Vector3(0, 20, 0);

		// Three missions of 30 levels: level numbers run up to 90.
		var spawner = obj("enemy_spawner", tag: "enemy_spawner").AddComponent<enemy_spawner>();
		// 91 entries so index 90 is in range; every level sends two humvees and one helicopter.
		spawner.number_of_humvees = Enumerable.Repeat(2, 91).ToArray();
		spawner.number_of_helis = Enumerable.Repeat(1, 91).ToArray();
		obj("game_manager").AddComponent<GameManager>();
		obj("in_game_gui").AddComponent<InGameGUI>();
		var tutorial = obj("tutorial");
		// The tutorial's panels sit under the tutorial object, so they are inactive whenever it
		// is.
		panels(tutorial.AddComponent<tutorial>(), tutorial);

		var barrel = obj("barrel");
		barrel.transform.position = new Vector3(20, 0, 20);
		barrel.AddComponent<on_barrel_explode>().destroy_prefab = prefab("explosion");
		var soldiers = obj("soldiers");
		foreach (int distance in new[] { 3, 10, 20 })
			obj("soldier_" + distance, soldiers, tag: "enemy_soldier").transform.position = barrel.transform.position + new Vector3(distance, 0, 0);

		var agent = obj("agent");
		agent.AddComponent<NavMeshAgent>();
		agent.AddComponent<AgentController>().pointer = prefab("pointer");

		var flash = panel("muzzle_flash");
		// The indexer throws for a name not in the dictionary, so only fired_anim_1 can be looked
		// up, half a second long.
		flash.AddComponent<Animation>().clips["fired_anim_1"] = new AnimationState { length = 0.5f };
		flash.AddComponent<on_enable_anim>();
		var scratch = image("scratch", null);
		scratch.gameObject.AddComponent<scratch_effect>().child_image = image("scratch_fill", scratch.gameObject);

		// The mission's loading panel takes the hud object as its header.
		loading(obj("hud"));
		ads();
	}
}
