using UnityEngine;

public class logo_ : MonoBehaviour
{
    
    private float delta_rotate;
    private float rotate_value;
    private float time;
    // Start is called before the first frame update
    void Start()
    {
        delta_rotate = 0.05f;
        rotate_value = 0;
        time = 0;
    }

    // Update is called once per frame
    void Update()
    {
        time+=0.01f;
        // Rotation speed follows a cosine, so the logo sways back and forth; time goes up by 0.01
        // per frame, so the speed depends on frame rate.
        rotate_value+=delta_rotate*System.MathF.Cos(time);
        gameObject.transform.localRotation = Quaternion.Euler(0, 0, rotate_value);
    }
}
