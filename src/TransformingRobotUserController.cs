/*
 * Turns player input into calls on the TransformingRobotCharacter found on the same GameObject.
 * Each frame, keys pick a form or trigger attack, punch or hit, and the physics step forwards the
 * movement axes. The public methods let other callers change form directly.
 */
using UnityEngine;

public class TransformingRobotUserController : MonoBehaviour {
  public TransformingRobotCharacter transformingRobotCharacter;
  /// <summary>
  /// False means the next switchCharacter call picks Tank; key presses do not update it.
  /// </summary>
  private bool isonce;
  // Use this for initialization
  void Start () {
    // Replaces any value assigned in the Inspector, and leaves it null if no such component
    // exists.
    this.transformingRobotCharacter = GetComponent<TransformingRobotCharacter>();
  }

  // Update is called once per frame
  void Update () {
    // The else-if chain allows one form change per frame, with P taking priority over R, then T.
    if (Input.GetKeyDown(KeyCode.P))
    {
      this.transformingRobotCharacter.Plane();
    }
    else if (Input.GetKeyDown(KeyCode.R))
    {
      this.transformingRobotCharacter.Robot();
    }
    else if (Input.GetKeyDown(KeyCode.T))
    {
      this.transformingRobotCharacter.Tank();
    }

    // These checks are independent of the form keys, so they can fire in the same frame.
    if (Input.GetButtonDown("Fire1")){
      this.transformingRobotCharacter.Attack();
    }
    if (Input.GetButtonDown("Fire2")){
      this.transformingRobotCharacter.Punch();
    }

    if (Input.GetKeyDown(KeyCode.H)){
      this.transformingRobotCharacter.Hit();
    }
  }
  public void Robot(){
    this.transformingRobotCharacter.Robot();
  }
  public void Tank(){
    this.transformingRobotCharacter.Tank();
  }
  public void switchCharacter()
  {
    if(!isonce)
    {
      isonce = true;
      this.transformingRobotCharacter.Tank();
    }
    else
    {
      isonce = false;
      this.transformingRobotCharacter.Robot();
    }
  }
  void FixedUpdate()
  {
    float vertical = UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetAxis("Vertical");
    float horizontal = UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetAxis("Horizontal");
    // Move takes vertical first, then horizontal.
    transformingRobotCharacter.Move(vertical, horizontal);
  }
}
