using UnityEngine.UI;
using UnityEngine.Events;

namespace UnityEngine.UI.Extensions
{
    /// <summary>
    /// The required components are added with this one, so the layout, size fitter and toggle group
    /// always exist.
    /// </summary>
    [AddComponentMenu("UI/Extensions/Accordion/Accordion Group")]
    [RequireComponent(typeof(VerticalLayoutGroup))]
    [RequireComponent(typeof(ContentSizeFitter))]
    [RequireComponent(typeof(ToggleGroup))]
    public class Accordion : MonoBehaviour
    {
        [SerializeField]
        private Transition m_Transition;
        /// <summary>
        /// Stored for the transition choice. Here it is only read and written through
        /// transitionDuration.
        /// </summary>
        [SerializeField]
        private float m_TransitionDuration = 0.3f;
        /// <summary>
        /// Type of method used to change accordian
        /// </summary>
        public enum Transition
        {
            //Instant
            Instant,
            Tween
        }

        /// <summary>
        /// Gets or sets the transition.
        /// </summary>
        /// <value>The transition.</value>
        public Transition transition
        {
            get { return m_Transition; }
            set { m_Transition = value; }
        }

        /// <summary>
        /// Gets or sets the transition duration.
        /// </summary>
        /// <value>The transition duration.</value>
        public float transitionDuration
        {
            get { return m_TransitionDuration; }
            set { m_TransitionDuration = value; }
        }
    }
}
