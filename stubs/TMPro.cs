// Stand-in for TextMeshPro (TMPro): a plain stand-in with the text that the game's scripts set
// and read.
using UnityEngine;

namespace TMPro
{
    public class TMP_Text : Behaviour
    {
        public string text = "";
    }

    public class TMP_InputField : Behaviour
    {
        public string text = "";
    }
}
