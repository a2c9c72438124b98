using UnityEngine;

public class ProjShadow : MonoBehaviour
{
    Camera mCamera;
    // Start is called before the first frame update
    void Start()
    {
        mCamera = GetComponent<Camera>();
    }

    // Update is called once per frame
    void Update()
    {

    }
}
