using UnityEngine;
using Photon.Pun;

public class OwnershipTransfer : MonoBehaviourPun //mine is accessible
{
    public GameObject[] player_array;
    float time_passed;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        time_passed += Time.deltaTime;
        // The player list is refreshed every frame, even though nothing here reads it.
        player_array = GameObject.FindGameObjectsWithTag("Player");
        // Both keys must go down in the same frame, at least 10 seconds after the last enable. The
        // timer then restarts from 0.
        if (time_passed > 10f && Input.GetKeyDown(KeyCode.L) && Input.GetKeyDown(KeyCode.P) )
        {
            Debug.Log("ENable");
            GetComponent<SpawnEnemyPhoton>().enabled = true;
            time_passed = 0;
        }
        
    }
}
