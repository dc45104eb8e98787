using UnityEngine;

public class DestroyEnemy : MonoBehaviour
{
    // Start is called before the first frame update
    float time_alive;
    void Start()
    {

    }

    // Update is called once per frame
    void Update()

    {
        // Removes this object after it has existed for more than 10 seconds.
        time_alive += Time.deltaTime;
        if (time_alive > 10)
        {
            Object.Destroy(this.gameObject);
        }
    }
}
