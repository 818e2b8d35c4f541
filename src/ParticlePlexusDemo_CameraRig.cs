using UnityEngine;

public partial class ParticlePlexusDemo_CameraRig : MonoBehaviour
{

    public Transform pivot;                 //declare the pivot point for the camera
    [Range(0, 90)]
    public float rotationLimit = 90;        //limit of axis rotation angles
    public float rotationSpeed = 2f;        //speed of rotation by horizontal and vertical axis input
    public float rotationLerpSpeed = 4f;    //speed of camera rotation

    void Start()
    {
        //save start camera rotation
        startRotation = pivot.localEulerAngles;
        // Starting the target at the current pose keeps the camera still until input arrives.
        targetRotation = startRotation;
    }


    void Update()
    {
        //get horizontal and vertical axis input
        var horRotation = Input.GetAxis("Horizontal");
        var verRotation = Input.GetAxis("Vertical");
        //reset rotation
        if (Input.GetKeyDown(KeyCode.R))
        {
            targetRotation = startRotation;
        }
        // At speed 2, a fully held axis adds 2 degrees to the target every frame.
        horRotation *= rotationSpeed;
        verRotation *= rotationSpeed;
        targetRotation.y += horRotation;
        targetRotation.x += verRotation;
        //clamp rotation angles
        targetRotation.x = Mathf.Clamp(targetRotation.x, -rotationLimit, rotationLimit);
        // Both angles stay within plus or minus rotationLimit around zero, so the default of 90
        // allows a quarter turn each way.
        targetRotation.y = Mathf.Clamp(targetRotation.y, -rotationLimit, rotationLimit);
        //lerp rotation
        var rot = pivot.localEulerAngles;
        // The factor is Time.deltaTime times the lerp speed, so at 30 fps with speed 4 each frame
        // closes about 13% of the gap.
        rot.x = Mathf.LerpAngle(rot.x, targetRotation.x, Time.deltaTime * rotationLerpSpeed);
        rot.y = Mathf.LerpAngle(rot.y, targetRotation.y, Time.deltaTime * rotationLerpSpeed);
        //transform rotation
        pivot.localEulerAngles = rot;
    }
}
