using UnityEngine;

/// <summary>
/// The HUD's enter button: puts the player into the nearest car in reach, or asks it out of the
/// car it drives.
/// </summary>
public class CarEnterBtn : MonoBehaviour
{
    public static CarEnterBtn inst;

    [SerializeField]
    private float _enterDistance = 5;

    private Transform _currentCar;

    void Awake()
    {
        inst = this;
    }

    public void OnClick()
    {
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        CharSitInCarController sitController = player.GetComponent<CharSitInCarController>();

        if (_currentCar != null)
        {
            sitController.Exit();
            return;
        }

        // An entry already under way is left to finish.
        if (sitController != null)
            return;

        CarSeatsSystem nearestCar = null;
        float nearestSqrDistance = _enterDistance * _enterDistance;
        foreach (var car in FindObjectsOfType<CarSeatsSystem>())
        {
            float sqrDistance = (car.transform.position - player.transform.position).sqrMagnitude;
            if (sqrDistance <= nearestSqrDistance)
            {
                nearestSqrDistance = sqrDistance;
                nearestCar = car;
            }
        }

        if (nearestCar != null)
        {
            player.AddComponent<CharSitInCarController>().CurrentCar = nearestCar;
        }
    }

    public void SwitchToCar(Transform carRoot)
    {
        _currentCar = carRoot;
    }

    public void SwitchToChar()
    {
        _currentCar = null;
    }
}
