// Stand-in for Unity's UI package (UnityEngine.UI), not the real library: texts and buttons keep
// their values; nothing is drawn.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class Button : Behaviour
    {
        public void Select() { }
    }
}
