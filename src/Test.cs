/*
 * Each frame, changes the main camera's field of view by scroll-wheel input times sensitivity,
 * kept between minFov and maxFov.
 */
using System;
using UnityEngine;

[Serializable]
public partial class Test : MonoBehaviour
{
    public float minFov;
    public float maxFov;
    public float sensitivity;

    public Test()
    {
        minFov = 15f;
        maxFov = 90f;
        sensitivity = 10f;
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        float fieldOfView = Camera.main.fieldOfView;
        // For example, axis 0.1 times sensitivity 10 adds 1 degree.
        fieldOfView += (Input.GetAxis("Mouse ScrollWheel") * sensitivity);
        fieldOfView = Mathf.Clamp(fieldOfView, minFov, maxFov);
        Camera.main.fieldOfView = fieldOfView;
    }

    public virtual void Main()
    {
    }
}
