using UnityEngine;

public class Obj : MonoBehaviour
{
    public string NAME;
    void Start()
    {
        // campfire and Items identify their target by name, so objects sharing NAME are
        // indistinguishable to them.
        gameObject.name = NAME;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
