using UnityEngine;


/// <summary>
/// Loads moviePath as an effect movie once on Start; later changes to the field have no effect.
/// </summary>
public class SetEffMovToPlay : MonoBehaviour
{
    public string moviePath="";
    // Use this for initialization
    void Start()
    {
        GetComponent<MoviePlayAsEff>().LocalLoadMovie(moviePath, true, false);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
