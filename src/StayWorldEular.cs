using UnityEngine;

//保持方向，不跟初始父类一致，用于模拟动画的叠加效果
public class StayWorldEular : MonoBehaviour
{
    public Quaternion rotation;
    void Reset()
    {
        // Captures the world rotation when the component is added or reset.
        rotation = transform.rotation;
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Overwrites the world rotation every frame, undoing any parent rotation.
        transform.rotation = rotation;
    }
}
