using UnityEngine;

[AddComponentMenu("OnTheRun/UI/UIMark")]
public class UIMark : MonoBehaviour 
{
    private GameObject activeObj;
    private GameObject inactiveObj;

    /// <summary>
    /// Children named "active" and "inactive" must exist before SetMarkActive is called.
    /// </summary>
    void Awake()
    {
        activeObj = transform.FindChild("active").gameObject;
        inactiveObj = transform.FindChild("inactive").gameObject;
    }

    /// <summary>
    /// The active picture shows the state and the inactive picture the opposite.
    /// </summary>
    public void SetMarkActive(bool active)
    {
        activeObj.SetActive(active);
        inactiveObj.SetActive(!active);
    }
}
