/*
 * Animates a UI scratch mark in two phases. First the child image fills from empty to full, then
 * this object stretches from unit scale to a randomly chosen wider size. After that, updates do
 * nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class scratch_effect : MonoBehaviour {

    public Image child_image;
    Image my_image;
    float time_of_scrath = 0.25f, time_of_scaling = 1.5f;
    bool lerper_timer_called;
    float lerper,smoother=0.02f;
    float scrath_lerper, scaling_lerper;
    Vector3 final_scale, initial_scale = new Vector3(1, 1, 1);
    // Use this for initialization
    void Start () {

        // Picked once per instance: the width ends 2.5 to 3 times the start and the height 1 to
        // 1.3 times.
        final_scale = new Vector3(Random.Range(2.5f, 3f), Random.Range(1f, 1.3f), 1);
        transform.localScale = initial_scale;
        child_image.fillAmount = 0;
        my_image = gameObject.GetComponent<Image>();
	}
	
	// Update is called once per frame
	void Update () {

        // The scaling lerp clamps at final_scale, so after about 1.5 s of scaling x equals the
        // target and every later frame returns here.
        if (transform.localScale.x >= final_scale.x)
            return;
        // Lerp clamps at 1, so after 0.25 s of frames the fill reaches 1, fails this 0.99 test and
        // the scaling phase begins.
        if (child_image.fillAmount <= 0.99f)
        {
            scrath_lerper += Time.deltaTime / time_of_scrath;
            child_image.fillAmount = Mathf.Lerp(0, 1, scrath_lerper);
        }
        else
        {
            scaling_lerper += Time.deltaTime / time_of_scaling;
            transform.localScale = Vector3.Lerp(initial_scale, final_scale, scaling_lerper);
            
        }
    }
    void OnDestroy()
    {
        StopCoroutine("move_lerper_with_time");
    }
    IEnumerator move_lerper_with_time(float seconds)
    {
        float time_incrementer = smoother / seconds;
        lerper = 0;
        while (lerper < 1)
        {
            lerper += time_incrementer;
            yield return new WaitForSeconds(time_incrementer);
        }
        lerper_timer_called = false;

    }
    
}
