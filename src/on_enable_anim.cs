/*
 * Plays the named clip with a cross-fade each time the object is enabled, then deactivates the
 * object once the clip's length has passed, so enabling it again replays the clip.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
 
public class on_enable_anim : MonoBehaviour {
	Animation anim;
	
	public string anim_name = "fired_anim_1";
    void Awake()
    {
        anim = gameObject.GetComponent<Animation>();
    }

    void OnEnable()
    {
        
        anim.CrossFade(anim_name);
        StartCoroutine(wait_for_animation(anim[anim_name].length));
    }
    void OnDestroy()
    {
        StopCoroutine("wait_for_animation");
    }
    public IEnumerator wait_for_animation(float length)
    {

        yield return new WaitForSeconds(length);
        gameObject.SetActive(false);

    }
}
