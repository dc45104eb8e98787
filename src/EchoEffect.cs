/*
 * Spawns a copy of the echo prefab at this object every startTimeBtwSpawns seconds, turns the copy
 * toward the mouse, and removes it one second later.
 */
using UnityEngine;

public class EchoEffect : MonoBehaviour
{

    public float timeBtwSpawns;
    public float startTimeBtwSpawns;
    public GameObject echo;
    // Update is called once per frame
    void Update()
    {
        if (timeBtwSpawns <= 0)
        {
            GameObject instance = Instantiate(echo, transform.position, Quaternion.identity);
            FaceMouse(instance);
            timeBtwSpawns = startTimeBtwSpawns;
            Destroy(instance, 1f);
        }
        else
        {
            timeBtwSpawns -= Time.deltaTime;
        }
    }
    void FaceMouse(GameObject instance)
    {
        Vector3 target = Input.mousePosition;
        target = Camera.main.ScreenToWorldPoint(target);
        // The copy's up axis is set to the 2D vector from the copy to the mouse's world point, so
        // its top faces the cursor.
        Vector2 up = new Vector2(target.x - instance.transform.position.x, target.y - instance.transform.position.y);
        instance.transform.up = up;
    }
}
