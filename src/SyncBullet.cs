/*
 * Picks a bullet's sprite from a number passed in its Photon instantiation data.
 * OnPhotonInstantiate stores the data, and Start reads the first element into bullet_sprite when
 * it is present and not null. Values 1, 2 and 3 select the fireballs_basic, fireball and knives
 * sprites with a white tint; 4 tints the prefab's own sprite blue.
 */
using Photon.Pun;
using UnityEngine;

public class SyncBullet : MonoBehaviour,IPunInstantiateMagicCallback
{
    public int bullet_sprite;
    public Sprite fireball;
    public Sprite knives;
    public Sprite fireballs_basic;
    PhotonView photonView;
    object[] instantiationData;
    
    public void OnPhotonInstantiate(PhotonMessageInfo info)
    {
        instantiationData = info.photonView.InstantiationData;
    }
    private void Awake()
    {
        photonView = GetComponent<PhotonView>();
    }

    void Start()
    {
        if (instantiationData != null)
        {
            // A null first element leaves bullet_sprite at the value set on the prefab.
            if (instantiationData[0] != null)
            {
                bullet_sprite = (int)instantiationData[0];

            }
            else { }
        }
        // Any other value leaves the sprite and color as the prefab set them.
        if (bullet_sprite == 1)
        {
            GetComponent<SpriteRenderer>().sprite = fireballs_basic;
            GetComponent<SpriteRenderer>().color = Color.white;
        }
        if (bullet_sprite == 2)
        {
            GetComponent<SpriteRenderer>().sprite = fireball;
            GetComponent<SpriteRenderer>().color = Color.white;
        }
        if (bullet_sprite == 3)
        {
            GetComponent<SpriteRenderer>().sprite = knives;
            GetComponent<SpriteRenderer>().color = Color.white;
        }
        if(bullet_sprite==4)
        {
            GetComponent<SpriteRenderer>().color = Color.blue;
        }
    }

    void Update()
    {

    }
}
