// Stand-in for TextMeshPro (namespace TMPro): a text label and an input field whose text change is announced.
using UnityEngine.Events;
using UnityEngine.UI;

namespace TMPro
{
    public class TextMeshProUGUI : Graphic
    {
        public string text { get; set; } = "";
    }

    public class TMP_InputField : UnityEngine.MonoBehaviour
    {
        string value = "";
        public Graphic placeholder;
        public UnityEvent<string> onValueChanged = new UnityEvent<string>();

        public string text
        {
            get => value;
            set
            {
                var changed = (value ?? "") != this.value;
                this.value = value ?? "";
                if (changed) onValueChanged.Invoke(this.value);
            }
        }
    }
}
