/*
 * Shows one tooltip object at a given point plus an offset with the given text. Awake stores the
 * instance as the static accessor, fills a missing text reference from a child and hides the
 * object, and Instance falls back to a scene search when no instance has stored itself.
 */
namespace UnityEngine.UI.Extensions
{
    [AddComponentMenu("UI/Extensions/Bound Tooltip/Tooltip Item")]
    public class BoundTooltipItem : MonoBehaviour
    {
        public Text TooltipText;
        public Vector3 ToolTipOffset;
        public bool IsActive { get { return gameObject.activeSelf; } }

        void Awake()
        {
            instance = this;
            if (!TooltipText)
                TooltipText = GetComponentInChildren<Text>();
            HideTooltip();
        }

        public void ShowTooltip(string text, Vector3 pos)
        {
            // Assigns only when the string differs, so repeated calls with the same text just move
            // and show the tooltip.
            if (TooltipText.text != text)
            {
                TooltipText.text = text;
            }
            transform.position = pos + ToolTipOffset;
            gameObject.SetActive(true);
        }

        public void HideTooltip()
        {
            gameObject.SetActive(false);
        }


        private static BoundTooltipItem instance;
        public static BoundTooltipItem Instance
        {
            get
            {
                if (instance == null)
                    instance = UnityEngine.Object.FindObjectOfType<BoundTooltipItem>();
                return instance;
            }
        }
    }

}
