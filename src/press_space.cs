using UnityEngine;

public class press_space : MonoBehaviour
{
    // public GameObjects to be SetActive(true)
    // and SetActive(false)
    public GameObject setActive_thing;
    public GameObject Deactive_thing;

    // Update is called once per frame
    void Update()
    {
        // once the player releases the space bar setActive_thing
        // will be set active and Deactive_thing will be 
        // set inactive 
        if (Input.GetKeyUp(KeyCode.Space))
        {
            // GetKeyUp is true only on the release frame. Later releases repeat this swap rather
            // than reversing it.
            setActive_thing.SetActive(true);
            Deactive_thing.SetActive(false);
        }

    }
}
