/*
 * Runs a one-time tutorial through four panels and saves progress in the PlayerPrefs key "tut" so
 * a restart resumes it. Each step hides one panel, shows the next and stores the next stage.
 */
using UnityEngine;
using UnityEngine.UI;

public class tutorial : MonoBehaviour {

    public GameObject move_tut_panel;
    public GameObject zoom_btn_panel;
    public GameObject zoom_tut_panel;
    public GameObject shoot_tut_panel;

    // Use this for initialization
    void Start() {
        // A missing key reads as 0, so a first run shows the movement panel. Stages 4 and 5 match
        // no branch.
        if (PlayerPrefs.GetInt("tut") == 0)
        { move_tut_panel.SetActive(true);
            PlayerPrefs.SetInt("tut", 1); }
        else if (PlayerPrefs.GetInt("tut") == 1) { zoom_btn(); }
        else if (PlayerPrefs.GetInt("tut") == 2) { Zoom_tut(); }
        else if (PlayerPrefs.GetInt("tut") == 3) { shoot_tut(); }
	}

    public void move_tut() { }

    public void zoom_btn() { PlayerPrefs.SetInt("tut", 2);
        move_tut_panel.SetActive(false);
        zoom_btn_panel.SetActive(true); }

    public void Zoom_tut() { PlayerPrefs.SetInt("tut", 3);
        zoom_btn_panel.SetActive(false);
        zoom_tut_panel.SetActive(true); }

    public void shoot_tut() { PlayerPrefs.SetInt("tut", 4);
        zoom_tut_panel.SetActive(false);
        shoot_tut_panel.SetActive(true); }

    /// <summary>
    /// Stage 5 marks completion before this object disables itself.
    /// </summary>
    public void complete_tut() { PlayerPrefs.SetInt("tut", 5);
        shoot_tut_panel.SetActive(false);
        this.gameObject.SetActive(false);
    }

    }
