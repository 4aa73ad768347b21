/*
 * Static Saver reference: the first Saver to run Awake stores itself, and later ones leave it
 * unchanged.
 */
using UnityEngine;

public class Saver : MonoBehaviour {
    public static Saver instance { get; set; }

    private long bestScore;
    private void Awake()
    {
        if( instance == null )
        {
            instance = GetComponent<Saver>();
        }
    }

    public long BestScore
    {
        get
        {
            return 0;
        }
        set
        {
        }
    }
}
