using UnityEngine;

public class DestroyEnemy : MonoBehaviour
{
    // Start is called before the first frame update
    float Destroy1;
    void Start()
    {

    }

    // Update is called once per frame
    void Update()

    {
        // Removes this object after it has existed for more than 10 seconds.
        Destroy1 += Time.deltaTime;
        if (Destroy1 > 10)
        {
            Object.Destroy(this.gameObject);
        }
    }
}
