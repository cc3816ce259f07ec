/*
 * A button click spends one stocked energetic to refill the character's stamina to Max_stamina,
 * but only when one is in stock and stamina is below the maximum.
 */
using UnityEngine;
using UnityEngine.UI;

public class UseEnergetic : MonoBehaviour
{
    void Start()
    {
        GetComponent<Button>().onClick.AddListener(Click);
    }

    void Click() {
        if (CharParameters.inst.InventarEnergetics > 0 && CharParameters.inst.tpc.staminaParam < CharParameters.inst.Max_stamina) {
            CharParameters.inst.InventarEnergetics--;
            CharParameters.inst.tpc.staminaParam = CharParameters.inst.Max_stamina;
        }
    }
}
