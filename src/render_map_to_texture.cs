using UnityEngine;
using UnityEngine.UI;



/// <summary>
/// Holds no behaviour; both callbacks are empty.
/// </summary>
public class render_map_to_texture : MonoBehaviour
{
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
