using UnityEngine;

public partial class ParticleForceFieldsDemo_CameraRig : MonoBehaviour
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
        // The target starts at the pivot's own pose, so the camera stays still until input
        // arrives.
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
        // Axis input is -1..1, so a held key adds up to rotationSpeed degrees per frame, not per
        // second.
        horRotation *= rotationSpeed;
        verRotation *= rotationSpeed;
        targetRotation.y += horRotation;
        targetRotation.x += verRotation;
        //clamp rotation angles
        targetRotation.x = Mathf.Clamp(targetRotation.x, -rotationLimit, rotationLimit);
        // LerpAngle blends along the shortest arc, so localEulerAngles readings in 0..360 can
        // still meet a negative target without spinning the long way.
        targetRotation.y = Mathf.Clamp(targetRotation.y, -rotationLimit, rotationLimit);
        //lerp rotation
        var rot = pivot.localEulerAngles;
        // The blend factor depends on frame time: at 60 fps with speed 4, each frame covers about
        // 6.7% of the remaining gap.
        rot.x = Mathf.LerpAngle(rot.x, targetRotation.x, Time.deltaTime * rotationLerpSpeed);
        rot.y = Mathf.LerpAngle(rot.y, targetRotation.y, Time.deltaTime * rotationLerpSpeed);
        //transform rotation
        pivot.localEulerAngles = rot;
    }
}
