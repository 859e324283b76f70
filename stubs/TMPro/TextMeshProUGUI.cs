// Stand-in for TextMesh Pro's UI text: holds the text it shows.
using UnityEngine;

namespace TMPro
{
    public class TextMeshProUGUI : Component
    {
        public string text;

        public void SetText(string sourceText)
        {
            text = sourceText;
        }
    }
}
