/*
 * Keeps the menu choices across scene loads. It copies the name field into playerName each frame
 * and stores the class picks.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class MenuData : MonoBehaviour
{
    public void Awake()
    {
        DontDestroyOnLoad(this);
    }
    public TMP_InputField name_input;
    public string playerName;
    public int main_player_class;
    public int total_player_class;
    public int sub_player_class;


    // Update is called once per frame
    void Update()
    {
        if (name_input != null)
        {
            playerName = name_input.text;
        }
    }
    public void main_player_set(int data)
    {
        main_player_class = data;
    }
    public void sub_player_set(int data)
    {
        sub_player_class = data;
        // This combines the picks as main×100 + sub, e.g. main 2 and sub 3 give 203. It is only
        // recomputed when the sub class is set, so the main class must be set first.
        total_player_class = sub_player_class + main_player_class * 100;
        
    }
}
