using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Audio;

public class StaticGameSound : MonoBehaviour
{
    public static StaticGameSound thisInstance;
    private void Awake()
    {
        // Marked persistent before the duplicate check, so the first instance survives scene
        // loads.
        DontDestroyOnLoad(gameObject);
        if (thisInstance == null)
        {
            thisInstance = this;
        }
        else
        {
            // A copy created on reloading the scene is removed, so only one sound object plays.
            Destroy(gameObject);
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
