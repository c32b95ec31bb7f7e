/*
 * Holds per-item purchase settings set in the Inspector. Start writes only the price into
 * text_label, and only when a label is assigned.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class purchase_meta : MonoBehaviour {


    public int number_of_items_for_airstrike;
    public int number_of_items_for_medic;
    public Text text_label;

    public int number_of_items;
    public int price;
    void Start()
    {
        if (text_label!=null)
        {
            text_label.text = price.ToString();
        }
    }
}
