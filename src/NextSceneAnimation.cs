using UnityEngine;

public class NextSceneAnimation : MonoBehaviour {

    public static NextSceneAnimation Instance;
    Animator animconvert;
    

    void Awake()
    {
        //if current instance is not this, then destroy
        if (Instance)//Instance already exists
        {
            // A second copy, such as one loaded with the scene again, destroys itself at once so
            // only one transition object exists.
            DestroyImmediate(this.gameObject);
        }
        else//Instance is not yet to be assigned, then make it this
        {
            Instance = this;
            // Only the first instance persists across loads, together with its child Animator.
            DontDestroyOnLoad(this.gameObject); //used to keep this object between scene changes
        }
    }
    // Use this for initialization
    void Start () {
        animconvert = GetComponentInChildren<Animator>();
	}
}
