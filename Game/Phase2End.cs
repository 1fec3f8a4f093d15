using UnityEngine;
using UnityEngine.SceneManagement;
/// <summary>
/// Start and Update hold no code, so this component has no runtime effect.
/// </summary>
public class Phase2End : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
