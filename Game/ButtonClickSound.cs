/*
 * Plays one shared click AudioSource from any script, using the Transform stored by whichever
 * instance started last.
 */
using UnityEngine;

public class ButtonClickSound : MonoBehaviour
{
    static Transform self;
    void Start()
    {
        self = gameObject.transform;
    }

    public static void buttonClickSound()
    {
        self.GetComponent<AudioSource>().Play();
    }
}
