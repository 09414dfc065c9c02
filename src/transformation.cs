/*
 * Switches the player between a robot form and a car form by swapping which objects, cameras and
 * controls are active, and updates the minimap target and the aim of every enemy. switchCharacter
 * plays the robot's conversion animation and hides the robot button, then RobotToCar waits one
 * second before showing the car side and hiding the robot side. ConvertToRobot reverses this at
 * once, locks the car's rigidbody and starts wait, which hides the car side and brings back the
 * robot button half a second later. Both paths end in ChangeTarget, which retargets every
 * EnemyFiring found.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public class transformation : MonoBehaviour
{
    public GameObject robot, car;
    public GameObject tempGameObjectInsideRobot, tempGameObjectInsideCar;
    public GameObject rccCanvas, robotCam, rccCam, Robbtn, carBtn;
    public GameObject joystick, childjoystick, shootbtn;

    public GameObject map;
    // Start is called once before the first execution of Update after the MonoBehaviour is created
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void ChangeTarget(GameObject targetObject, GameObject targetObjectInside)
    {
        Debug.Log("Yes, It's Done");
        // Each EnemyFiring gets two transforms: player is set to the outer object and target to
        // the given inner object.
        EnemyFiring[] enemyAim =  FindObjectsOfType<EnemyFiring>(); 

        for (int i = 0; i < enemyAim.Length; i++)
        {
            enemyAim[i].player = targetObject.transform;
            enemyAim[i].target = targetObjectInside.transform;
        }

    }

    public void switchCharacter()
    {
        robot.GetComponent<Animator>().Play("conToCar");
        Robbtn.SetActive(false);
        StartCoroutine(RobotToCar());
    }

    IEnumerator RobotToCar()
    {
        // The robot stays visible for one second so the conversion animation can play before it is
        // deactivated.
        yield return new WaitForSeconds(1.0f);

        carBtn.SetActive(true);

        car.SetActive(true);
        rccCam.SetActive(true);
        robotCam.SetActive(false);
        robot.SetActive(false); 
        rccCanvas.SetActive(true);
        
        joystick.GetComponent<Image>().enabled = false;
        childjoystick.GetComponent<Image>().enabled = false;
        shootbtn.SetActive(false);

        // The car keeps the robot's local x and z but always takes a fixed local height of -4.04.
        car.transform.localPosition = new Vector3(robot.transform.localPosition.x, -4.04f, robot.transform.localPosition.z);

        // Lifts every constraint so the car can move; ConvertToRobot freezes all of them again.
        car.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;

        map.GetComponent<bl_MiniMap>().m_Target = car;

        ChangeTarget(car, tempGameObjectInsideCar);
    }

    public void ConvertToRobot()
    {
        robot.SetActive(true);
        carBtn.SetActive(false);
        robotCam.SetActive(true);
        robot.transform.position = car.transform.position;

        robot.GetComponent<Animator>().Play("conToRobot");

        // This overrides the world position set above: local x and z come from the car, and local
        // y is fixed at 1.
        robot.transform.localPosition = new Vector3(car.transform.localPosition.x, 1, car.transform.localPosition.z);

        car.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationX | 
                                                    RigidbodyConstraints.FreezeRotationY |RigidbodyConstraints.FreezeRotationZ |
                                                    RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY |
                                                    RigidbodyConstraints.FreezePositionZ;

        map.GetComponent<bl_MiniMap>().m_Target = robot;

        StartCoroutine(wait());

        ChangeTarget(robot, tempGameObjectInsideRobot);
    }

    IEnumerator wait()
    {
        car.SetActive(false);
        rccCanvas.SetActive(false);

        joystick.GetComponent<Image>().enabled = true;
        childjoystick.GetComponent<Image>().enabled = true;
        shootbtn.SetActive(true);
        rccCam.SetActive(false);

        // The robot button returns only after this half-second delay.
        yield return new WaitForSeconds(0.5f);

        Robbtn.SetActive(true);
        
        robot.GetComponent<Animator>().Play("Grounded");
    }
}
