// Stand-in for JCar, a public car-physics script: a small working replacement with only what
// JControlledCar uses. Gear ratios (gear 0 is reverse), engine rpm from the driven wheels, motor and
// brake torque to the driven wheels, and the steer angle to the front wheels.
using UnityEngine;

public enum JWheelType { Front, Back, All }

public class WheelData
{
    public WheelCollider col;
    public bool front;
}

public class JCar : MonoBehaviour
{
    public JWheelType wheelDrive = JWheelType.Back;
    public WheelData[] wheels = new WheelData[0];
    public GameObject checkForActive;
    public float[] gearRatios = { -3.5f, 3.5f, 2.4f, 1.6f, 1.1f, 0.8f };
    public float finalDrive = 3.4f, maxTorque = 400, maxBrakeTorque = 1500, maxSteer = 30, idleRPM = 800;

    public int CurrentGear { get; private set; } = 1;
    public float MotorRPM { get; private set; }

    public void ShiftUp()
    {
        if (CurrentGear < gearRatios.Length - 1) CurrentGear++;
    }

    public void ShiftDown()
    {
        if (CurrentGear > 0) CurrentGear--;
    }

    bool Driven(WheelData wheel) => wheelDrive == JWheelType.All || wheel.front == (wheelDrive == JWheelType.Front);

    // steer from -1 to 1; accel above 0 drives in the current gear, below 0 brakes.
    public void HandleMotor(float steer, float accel)
    {
        float ratio = gearRatios[CurrentGear] * finalDrive, rpm = 0;
        int driven = 0;
        foreach (WheelData wheel in wheels)
        {
            if (Driven(wheel)) { rpm += wheel.col.rpm; driven++; }
        }
        MotorRPM = Mathf.Abs(driven > 0 ? rpm / driven * ratio : 0);
        if (MotorRPM < idleRPM) MotorRPM = idleRPM;
        foreach (WheelData wheel in wheels)
        {
            if (wheel.front) wheel.col.steerAngle = steer * maxSteer;
            wheel.col.motorTorque = Driven(wheel) && accel > 0 ? accel * maxTorque * ratio : 0;
            wheel.col.brakeTorque = accel < 0 ? -accel * maxBrakeTorque : 0;
        }
    }
}
