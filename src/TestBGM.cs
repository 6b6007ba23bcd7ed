using UnityEngine;

/// <summary>
/// Plays the named music track once at start.
/// </summary>
public class TestBGM : MonoBehaviour
{
    public AudioController audioController;
    public string bgmName;

    // Start is called before the first frame update
    void Start()
    {
        AudioController.Play(bgmName);
    }
}
