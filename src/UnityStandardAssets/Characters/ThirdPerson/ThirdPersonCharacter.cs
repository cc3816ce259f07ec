using UnityEngine;

namespace UnityStandardAssets.Characters.ThirdPerson
{
    /// <summary>
    /// Walks where Move points it. In a car, or while it cannot stand, Move does nothing.
    /// </summary>
    [RequireComponent(typeof(Rigidbody))]
    public class ThirdPersonCharacter : MonoBehaviour
    {
        public Weapon currentWeapon;
        public float staminaParam = 100;

        [SerializeField]
        private float m_WalkSpeed = 1.5f;

        private Rigidbody m_Rigidbody;
        private bool m_InCar;
        private bool m_IsStandable = true;

        void Awake()
        {
            m_Rigidbody = GetComponent<Rigidbody>();
        }

        /// <summary>
        /// Turns about the up axis to face move and walks that way; a move longer than 1 counts as 1.
        /// crouch and jump are not used.
        /// </summary>
        public void Move(Vector3 move, bool crouch, bool jump)
        {
            move.y = 0;
            if (m_InCar || !m_IsStandable || move.sqrMagnitude == 0)
                return;
            if (move.sqrMagnitude > 1)
                move.Normalize();

            transform.forward = move;
            transform.position += move * m_WalkSpeed * Time.deltaTime;
        }

        /// <summary>
        /// With a car the Rigidbody is held kinematic so the car carries the character; null gives
        /// both back.
        /// </summary>
        public void SitInCar(Transform car)
        {
            m_InCar = car != null;
            m_Rigidbody.isKinematic = m_InCar;
        }

        /// <summary>
        /// False leaves the character to its Rigidbodies.
        /// </summary>
        public void SetIsStandable(bool isStandable)
        {
            m_IsStandable = isStandable;
        }
    }
}
