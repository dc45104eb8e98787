/*
 * Destroys this object once its lifetime passes a limit picked by the MenuData class value: 0.5 s
 * for class 1, 0.7 s for 2, and 1 s for 3 and 4.
 */
using UnityEngine;
using Photon;
using Photon.Pun;
public class DestroyThis : MonoBehaviour
{
    // Start is called before the first frame update
    float time_alive;
    void Start()
    {

    }
    // Update is called once per frame
    void Update()
    {
        time_alive += Time.deltaTime;
        // This needs an object named MenuData in the scene. A class value outside 1–4 matches no
        // branch, so the object is never destroyed.
        if (time_alive > 0.5 && GameObject.Find("MenuData").GetComponent<MenuData>().main_player_class == 1)
        {
            Object.Destroy(this.gameObject);
        }
        if (time_alive > 0.7 && GameObject.Find("MenuData").GetComponent<MenuData>().main_player_class == 2)
        {
            Object.Destroy(this.gameObject);
        }
        if (time_alive > 1 && GameObject.Find("MenuData").GetComponent<MenuData>().main_player_class == 3)
        {
            Object.Destroy(this.gameObject);
        }

        if (time_alive > 1 && GameObject.Find("MenuData").GetComponent<MenuData>().main_player_class == 4)
        {
            Object.Destroy(this.gameObject);
        }


    }
}
