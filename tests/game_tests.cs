/*
 * Drives the game through `host` with text commands and checks what they leave behind: log lines,
 * which scene objects are active, and saved PlayerPrefs. A command names a scene object and a
 * method, or is one of `frames N`, `load N` or `set`. The constructor rebuilds the same starting
 * state before each test, because statics such as the ad flags, the platform and the HTTP proxy
 * carry over from one test to the next. Parallel runs are turned off, since every test shares
 * those statics, the engine's object list and the captured log.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A test for each part of the game, through the scenes that the host builds, then the rules they rest on.
/// Each test starts as a first launch: nothing saved, the menu loaded and its first frame run.
/// </summary>
public class game_tests
{
	/// <summary>
	/// Collects everything Debug writes for the whole test. `run` reads only the part written
	/// during its own call.
	/// </summary>
	readonly StringWriter log = new StringWriter();

	/// <summary>
	/// xUnit builds a new instance for each test, so this runs before every test. The statics are
	/// reset before `host.start` so that the first frame already sees the reset values.
	/// </summary>
	public game_tests()
	{
		PlayerPrefs.DeleteAll();
		// A chained assignment that sets all three flags to false.
		ads_calling.ads_removed = GameManager1.make_weapon_selection = AdRequest.no_fill = false;
		Advertisement.ready = true;
		// The link tests expect the Android store address by default, so the platform must be
		// Android before the menu starts.
		Application.platform = RuntimePlatform.Android;
		// The more-games request goes to a closed port of this machine, not out.
		HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:1");
		// Debug output must be redirected before `host.start`, or the start-up lines would be
		// lost.
		Debug.output = log;
		host.start();
		host.execute("frames", "1");
	}

	// What the commands log.
	string run(params string[] commands)
	{
		// Notes how long the log is before the commands run. For example, if 120 characters are
		// already there, the returned text begins at character 120 and holds only this call's
		// lines.
		int from = log.GetStringBuilder().Length;
		host.run(new StringReader(string.Join("\n", commands)));
		return log.ToString().Substring(from);
	}

	/// <summary>
	/// `obj` finds an object whether or not it is active, and First throws if no object has that
	/// name. `on` is true only for an active match, and gives false for a missing name instead of
	/// throwing.
	/// </summary>
	static GameObject obj(string name) => Engine.objects.First(g => g.name == name);
	static bool on(string name) => Engine.objects.Any(g => g.name == name && g.activeInHierarchy);
	static string text(string name) => obj(name).GetComponent<Text>().text;

	// A later start of the menu.
	void restart() => run("load 0", "frames 1");

	/// <summary>
	/// On the first launch the language panel shows and prefs are seeded (10 coins, tutorial step
	/// 0). The next start shows the full menu. Setting `make_weapon_selection` sends the menu
	/// straight to weapon selection and clears the flag.
	/// </summary>
	[Fact]
	public void main_menu_start_seeds_opens_and_sends_to_weapon_selection_once()
	{
		Assert.True(on("languages_panel") && !on("store_button") && !on("adv_panel"));
		Assert.Equal(10, PlayerPrefs.GetInt("total_coins"));
		Assert.Equal(0, PlayerPrefs.GetInt("tut"));
		restart();
		Assert.True(on("header") && on("main_menu_panel") && on("store_button") && on("adv_panel") && !on("languages_panel"));
		GameManager1.make_weapon_selection = true;
		restart();
		Assert.True(on("Weapon_Selection") && !on("main_menu_panel") && !GameManager1.make_weapon_selection);
	}

	/// <summary>
	/// Index 2 is stored both in prefs and in the static `language_number`.
	/// </summary>
	[Fact]
	public void language_is_saved_and_can_be_chosen_again()
	{
		run("menu language_selection_panel 2");
		Assert.Equal(2, PlayerPrefs.GetInt("language_selected"));
		Assert.Equal(2, language_changer.language_number);
		Assert.True(on("main_menu_panel") && on("store_button") && !on("languages_panel"));
		run("menu language_change");
		Assert.True(on("languages_panel") && !on("main_menu_panel"));
	}

	/// <summary>
	/// `exit` logs a SendMessage with no receiver and still opens the share panel. Closing the menu
	/// logs nothing but "Quit".
	/// </summary>
	[Fact]
	public void menu_panels_open_and_close()
	{
		restart();
		run("menu play_btn_presssed");
		Assert.True(on("mission_selection_panel") && on("level_selection_panel") && !on("main_menu_panel"));
		run("menu back_of_mission_pressed", "menu setting_btn_pressed");
		Assert.True(on("setting_menu_panel") && !on("main_menu_panel") && !on("store_button"));
		run("menu back_of_setting_pressed", "menu store_button_pressed");
		Assert.True(on("main_menu_panel") && on("store_panel") && !on("store_button"));
		run("menu store_panel_back", "menu open_nec_panel");
		Assert.True(!on("store_panel") && on("store_button") && on("nec_panel"));
		run("menu open_store_panel");
		Assert.True(on("store_panel"));
		Assert.Contains("SendMessage Click has no receiver!", run("menu exit"));
		Assert.True(on("share_panel"));
		Assert.Equal("Quit", run("menu close_main_menu_pressed").Trim());
	}

	/// <summary>
	/// Mission 2, level 5 gives 2 × 30 + 5 = 65. The back button of weapon selection reopens both
	/// selection panels.
	/// </summary>
	[Fact]
	public void level_number_counts_thirty_a_mission_and_the_back_buttons_return()
	{
		restart();
		run("menu play_btn_presssed", "menu mission_btn_pressed 2", "menu level_btn_pressed 5");
		Assert.Equal(65, GameManager.level_no);
		Assert.True(on("Weapon_Selection") && !on("mission_selection_panel") && !on("level_selection_panel"));
		run("Weapon_Selection back_pressed");
		Assert.True(on("level_selection_panel") && on("mission_selection_panel") && !on("Weapon_Selection"));
		run("menu back_of_level_selection_pressed");
		Assert.True(on("mission_selection_panel") && !on("level_selection_panel"));
	}

	/// <summary>
	/// The first toggles mute both channels. After a restart the same toggles unmute them. This
	/// only happens if the saved mute state was read back at start, since otherwise the toggles
	/// would mute again.
	/// </summary>
	[Fact]
	public void music_and_sound_choices_are_saved_and_read_back_at_the_next_start()
	{
		restart();
		Assert.Contains("SendMessage sprite_swap2 has no receiver!", run("menu setting_btn_pressed", "menu sound_clicked sound_btn", "menu music_clicked music_btn"));
		Assert.True(GameManager1.isSoundMute && GameManager1.isMusicMute);
		restart();
		run("menu setting_btn_pressed", "menu sound_clicked sound_btn", "menu music_clicked music_btn");
		Assert.False(GameManager1.isSoundMute || GameManager1.isMusicMute);
		Assert.Equal("no", PlayerPrefs.GetString("Audio"));
		Assert.Equal("no", PlayerPrefs.GetString("Music"));
	}

	/// <summary>
	/// The trailing empty string makes the expected text end with a newline, like the log. The
	/// Replace removes the no-receiver lines that some buttons add.
	/// </summary>
	[Fact]
	public void links_open_the_store_of_the_platform()
	{
		string android = "https://play.google.com/store/apps/details?id=sniper3d.sniper_shooting.sniper_shooter.free_games";
		Assert.Equal(string.Join(Environment.NewLine, "OpenURL " + android, "OpenURL " + android, "OpenURL https://sites.google.com/view/daldevo", "OpenURL https://web.facebook.com/DaldeVo/", "OpenURL " + android, ""),
			run("menu rate_us_btn_pressed", "menu more_game_pressed", "menu privacy_btn", "menu fb", "menu open_more_games1").Replace("SendMessage Click has no receiver!" + Environment.NewLine, ""));
		// With the amazon setting, only `more_game_pressed` changes its target; `open_more_games1`
		// still opens the Android link.
		run("load 0", "set links.plate_form amazon", "frames 1");
		Assert.Contains("OpenURL amzn://apps/android?p=com.wb.goog.gunshipbattle.kmx.gunner&showAll=1", run("menu more_game_pressed"));
		Assert.Contains("OpenURL " + android, run("menu open_more_games1"));
		// The platform is set before the reload so the menu reads iPhone at start. Both buttons
		// then use the same app-store address.
		run("set Application.platform IPhonePlayer", "load 0", "frames 1");
		Assert.Contains("OpenURL itms-apps://itunes.apple.com/app/id1115297039", run("menu rate_us_btn_pressed"));
		Assert.Contains("OpenURL itms-apps://itunes.apple.com/app/id1115297039", run("menu open_more_games1"));
	}

	[Fact]
	public async Task remote_more_games_link_is_taken_only_when_it_is_a_store_link()
	{
		string android = links.more_games_link1;
		// Binding to port 0 makes the system pick a free port. It is released straight away so
		// that HttpListener can take the same number.
		var port = new TcpListener(IPAddress.Loopback, 0);
		port.Start();
		int number = ((IPEndPoint)port.LocalEndpoint).Port;
		port.Stop();
		using var server = new HttpListener();
		server.Prefixes.Add("http://+:" + number + "/");
		server.Start();
		// With the proxy pointed here, the game's request arrives at this listener whatever host
		// it names.
		HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + number);
		string body = null;
		var requested = new ConcurrentQueue<string>();
		// The server answers each request with whatever `body` holds at that moment. It keeps the
		// raw URL, which carries the full address because the request came through a proxy.
		_ = Task.Run(async () =>
		{
			while (server.IsListening)
			{
				var context = await server.GetContextAsync();
				requested.Enqueue(context.Request.RawUrl);
				await context.Response.OutputStream.WriteAsync(Encoding.UTF8.GetBytes(body));
				context.Response.Close();
			}
		});
		// There are three served bodies. A non-http scheme and an HTML page both leave the default
		// link. An https store address is taken, without its trailing newline.
		foreach (var (served, expected) in new[] { ("market://details?id=x", android), ("<html>moved</html>", android), ("https://play.google.com/store/apps/dev?id=7\n", "https://play.google.com/store/apps/dev?id=7") })
		{
			body = served;
			restart();
			// The loop runs at least 50 frames and at most 500, with 10 ms between frames so the
			// reply can arrive. When the expected link is the default it already matches, so
			// exactly 50 frames run, which gives time for a wrong value to show up.
			for (int i = 0; i < 500 && (i < 50 || links.more_games_link1 != expected); i++, await Task.Delay(10))
				host.execute("frames", "1");
			Assert.Equal(expected, links.more_games_link1);
		}
		// Proves that the game really fetched the remote address through the proxy.
		Assert.Contains("http://peldano.example/dffg.html", requested);
	}

	[Fact]
	public void share_opens_the_share_address_with_the_store_link()
	{
		Assert.Equal("OpenURL https://www.facebook.com/sharer/sharer.php?u=" + Uri.EscapeDataString(links.rate_us_link), run("menu share_game").Trim());
	}

	/// <summary>
	/// The 40 frames come before the first purchase attempt. That attempt fails unpaid and saves
	/// nothing. After `pay_next_purchase` the banner hides, the flag and pref are set, and a later
	/// scene makes no AdMob request.
	/// </summary>
	[Fact]
	public void remove_ads_changes_nothing_unpaid_and_stops_ads_when_paid()
	{
		run("frames 40", "menu remove_ads");
		Assert.False(ads_calling.ads_removed || PlayerPrefs.HasKey("ads_removed"));
		StoreController.pay_next_purchase();
		Assert.Contains("AdMob banner hidden banner_unit", run("menu remove_ads"));
		Assert.True(ads_calling.ads_removed);
		Assert.Equal(1, PlayerPrefs.GetInt("ads_removed"));
		Assert.DoesNotContain("AdMob request", run("load 1", "frames 60"));
	}

	/// <summary>
	/// The player starts with 10 coins, so buying gun 2 fails. With 150 coins the purchase leaves
	/// 50, so its price is 100, and gun 2 becomes the first weapon.
	/// </summary>
	[Fact]
	public void weapon_selection_buys_browses_and_plays()
	{
		run("menu play_btn_presssed", "menu mission_btn_pressed 0", "menu level_btn_pressed 1");
		Assert.Equal("10", text("coins_text"));
		Assert.True(on("gun_1"));
		run("Weapon_Selection next_weapon_btn_click", "Weapon_Selection buy_weapon price_2");
		Assert.True(on("not_enough_coins") && on("gun_2"));
		PlayerPrefs.SetInt("total_coins", 150);
		run("Weapon_Selection buy_weapon price_2");
		Assert.Equal(1, PlayerPrefs.GetInt("weapons_unlocked_2"));
		Assert.Equal(2, game_data.Instance.get_ist_weapon_no());
		Assert.Equal("50", text("coins_text"));
		Assert.Contains("OpenURL " + links.rate_us_link, run("Weapon_Selection rate_us_pressed"));
		run("Weapon_Selection next_pressed");
		Assert.True(on("store_panel") && !on("Weapon_Selection"));
		// `next_pressed` hid weapon selection, so it is turned on again before play.
		run("menu store_panel_back", "Weapon_Selection SetActive true", "Weapon_Selection play_btn_pressed", "frames 40");
		Assert.Equal("1", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
	}

	/// <summary>
	/// Five clicks from gun 1 wrap back to gun 1. Going back from gun 1 reaches gun 5, and gun 0
	/// never appears.
	/// </summary>
	[Fact]
	public void weapons_wrap_from_five_to_one_and_back()
	{
		run("menu play_btn_presssed", "menu level_btn_pressed 1");
		for (int i = 0; i < 5; i++)
			run("Weapon_Selection next_weapon_btn_click");
		Assert.True(on("gun_1") && Enumerable.Range(2, 4).All(i => !on("gun_" + i)));
		run("Weapon_Selection prev_weapon_btn_click");
		Assert.True(on("gun_5") && !on("gun_1") && !on("gun_0"));
	}

	[Fact]
	public void loading_screen_counts_up_holds_99_for_15_frames_then_switches()
	{
		restart();
		run("menu play_btn_presssed", "menu level_btn_pressed 1", "Weapon_Selection play_btn_pressed");
		Assert.False(on("header"));
		var percent = obj("percentage_loaded").GetComponent<Text>();
		var shown = new System.Collections.Generic.List<string>();
		// Reads the text before each frame until the panel closes, stopping at 40 reads at most.
		for (int i = 0; i < 40 && on("loading_panel"); i++, run("frames 1"))
			shown.Add(percent.text);
		// The sixth reading is 44%. 99% stays for exactly 15 readings, then "Done" shows and scene
		// 1 loads.
		Assert.Equal("44%", shown[5]);
		Assert.Equal(15, shown.Count(s => s == "99%"));
		Assert.Equal("Done", percent.text);
		Assert.Equal("1", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
		// When turned on again, the panel animates its dots: one dot after 8 frames, three after
		// 16 more.
		run("loading_panel SetActive true", "frames 8");
		Assert.Equal("LOADING .", text("loading_string"));
		run("frames 16");
		Assert.Equal("LOADING ...", text("loading_string"));
		run("loading_panel start_loading_loaded", "frames 40");
		Assert.Equal("1", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
		Assert.False(on("loading_panel"));
	}

	[Fact]
	public void values_and_the_store_price_are_shown()
	{
		PlayerPrefs.SetInt("total_coins", 75);
		restart();
		// A fresh start seeds airstrike and medic at 2 each and shows the saved 75 coins.
		Assert.Equal(new[] { "75", "2", "2" }, new[] { "coins_value", "airstrike_value", "medic_value" }.Select(text));
		for (int i = 1; i <= 3; i++)
			PlayerPrefs.SetString("stars_value" + i, "9" + new string('0', 29) + i);
		run("menu play_btn_presssed");
		Assert.Equal("6", text("stars_value"));
		run("menu store_button_pressed", "frames 1");
		Assert.Equal("100", text("air_strike_price"));
	}

	[Fact]
	public void tutorial_steps_are_saved_and_resume_at_the_next_step()
	{
		// Each load of scene 1 continues from the saved tutorial step. `Zoom_tut` saves step 3 and
		// `complete_tut` saves step 5, which hides the tutorial.
		run("load 1", "frames 1");
		Assert.True(on("move_tut_panel"));
		Assert.Equal(1, PlayerPrefs.GetInt("tut"));
		run("load 1", "frames 1");
		Assert.True(on("zoom_btn_panel") && !on("move_tut_panel"));
		run("tutorial Zoom_tut");
		Assert.Equal(3, PlayerPrefs.GetInt("tut"));
		run("load 1", "frames 1");
		Assert.True(on("shoot_tut_panel") && !on("zoom_tut_panel"));
		run("tutorial complete_tut");
		Assert.Equal(5, PlayerPrefs.GetInt("tut"));
		Assert.False(on("tutorial") || on("shoot_tut_panel"));
	}

	[Fact]
	public void match_is_won_once_the_waves_and_enemies_are_done()
	{
		// With waves, humvees and the helicopter done, the match still does not end while soldiers
		// are active. Turning them off ends it with a won status.
		run("load 1", "frames 1", "set GameManager.waves_completed true", "set GameManager.humvee_destroyed 2", "set GameManager.heli_destroyed 1", "frames 60");
		Assert.False(obj("game_manager").GetComponent<GameManager>().is_game_ended());
		Assert.Contains("SendMessage game_is_ended has no receiver!", run("soldiers SetActive false", "frames 40"));
		Assert.True(obj("game_manager").GetComponent<GameManager>().is_game_status);
	}

	[Fact]
	public void match_is_lost_when_the_player_dies_and_ends_0_4_s_later()
	{
		run("load 1", "frames 1");
		// `game_is_ended` must not appear within 20 frames of the loss call. It must appear
		// exactly once in the next 10. Splitting on the text and skipping the first piece counts
		// its occurrences.
		Assert.DoesNotContain("game_is_ended", run("game_manager player_dead", "frames 20", "game_manager game_lost_called"));
		Assert.Single(run("frames 10").Split("SendMessage game_is_ended").Skip(1));
		Assert.False(obj("game_manager").GetComponent<GameManager>().is_game_status);
	}

	[Fact]
	public void barrel_kills_near_soldiers_hurts_the_middle_ones_and_alerts_all()
	{
		run("load 1", "frames 1");
		// The SendMessage lines are checked in order. The second word of each line is the method
		// sent.
		string said = run("barrel explode_barrel", "frames 1");
		Assert.Equal(new[] { "die_with_barrel_explosion", "start_shooting", "damage_is", "start_shooting", "start_shooting" },
			said.Split(Environment.NewLine).Where(l => l.StartsWith("SendMessage")).Select(l => l.Split(' ')[1]));
		Assert.True(on("explosion(Clone)"));
		Assert.DoesNotContain(Engine.objects, g => g.name == "barrel");
	}

	[Fact]
	public void click_moves_the_pointer_and_the_agent_walks_there_and_stops()
	{
		// The click at (6, 8) is 10 units from the origin. After 85 frames the agent is halfway,
		// at (3, 0, 4). It then reaches the pointer and stays there, and a later click brings it
		// back to the origin.
		run("load 1", "frames 1", "click 6 8");
		Assert.Equal("(6.0, 0.0, 8.0)", obj("pointer(Clone)").transform.position.ToString());
		run("frames 85");
		Assert.Equal("(3.0, 0.0, 4.0)", obj("agent").transform.position.ToString());
		run("frames 100");
		Assert.Equal("(6.0, 0.0, 8.0)", obj("agent").transform.position.ToString());
		run("click 0 0", "frames 200");
		Assert.Equal("(0.0, 0.0, 0.0)", obj("agent").transform.position.ToString());
	}

	[Fact]
	public void effects_hide_after_the_clip_and_scratch_fills_then_stretches()
	{
		// After 10 frames the scratch is still filling and not yet stretched. The flash stays
		// visible through 29 frames and is hidden by frame 32.
		run("load 1", "muzzle_flash SetActive true", "frames 10");
		Assert.InRange(obj("scratch_fill").GetComponent<Image>().fillAmount, 0.5f, 0.99f);
		Assert.Equal(1f, obj("scratch").transform.localScale.x);
		run("frames 19");
		Assert.True(on("muzzle_flash"));
		run("frames 3");
		Assert.False(on("muzzle_flash"));
		run("frames 100");
		Assert.True(obj("scratch").transform.localScale.x >= 2.5f);
	}

	[Fact]
	public void admob_shows_the_banner_and_alternates_interstitial_ids()
	{
		// The banner shows. The two interstitial requests carry different ids, and one
		// interstitial is shown.
		string said = run("frames 30", "load 1", "frames 30", "ads rotate_ads 0");
		Assert.Contains("AdMob banner shown banner_unit", said);
		var requested = said.Split(Environment.NewLine).Where(l => l.StartsWith("AdMob request interstitial")).ToArray();
		Assert.Equal(2, requested.Distinct().Count());
		Assert.NotEqual(requested[0], requested[1]);
		Assert.Contains("AdMob interstitial shown", said);
	}

	[Fact]
	public void unity_ads_show_reward_and_hand_over_when_not_ready()
	{
		run("load 1", "frames 1");
		// The reward raises the coins from 10 to 110. Once Unity Ads is not ready, the same call
		// falls back to an AdMob interstitial.
		Assert.Contains("Unity Ads video shown (default placement)", run("ads show_untiy_ad"));
		Assert.True(obj("ads").GetComponent<unity_ads_calling>().is_ad_available());
		run("ads show_ad");
		Assert.Equal(110, PlayerPrefs.GetInt("total_coins"));
		Advertisement.ready = false;
		Assert.False(obj("ads").GetComponent<unity_ads_calling>().is_ad_available());
		Assert.Contains("AdMob interstitial shown", run("ads show_untiy_ad"));
	}

	[Fact]
	public void rotation_with_neither_network_ready_ends_without_a_loop()
	{
		// When no network is ready and AdMob has no fill, rotation makes a single request and
		// shows nothing, instead of bouncing between the two networks.
		Advertisement.ready = false;
		AdRequest.no_fill = true;
		run("load 1", "frames 1");
		string said = run("ads rotate_ads 0");
		Assert.Single(said.Split("AdMob request interstitial").Skip(1));
		Assert.DoesNotContain("shown", said);
	}

	[Fact]
	public void host_reads_piped_commands_and_shows_the_scene()
	{
		var output = new StringWriter();
		// Output goes to a separate writer here, so the piped run is read apart from the shared
		// log.
		Debug.output = output;
		host.run(new StringReader("load 0\nframes 1\nmenu language_selection_panel 1\nshow\nnobody here"));
		Assert.Contains("main_menu_panel", output.ToString());
		Assert.Contains("coins_value: 10", output.ToString());
		// An unknown object name logs "no object" with that name as the last line, after `show`
		// has printed the scene and its values.
		Assert.EndsWith("no object nobody" + Environment.NewLine, output.ToString());
	}
}
