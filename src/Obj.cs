using UnityEngine;

public class Obj : MonoBehaviour
{
    public string NAME;
    void Start()
    {
        // campfire identifies its target by name, so objects sharing NAME are
        // indistinguishable to it.
        gameObject.name = NAME;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
