/*
 * Groups four gamepad actions under Player: Rotation on the right stick, Rotate1More on the right
 * trigger, Movement on the left stick and Shooting on the south button.
 */
using UnityEngine.InputSystem;

public class MoveControl
{
    public readonly PlayerActions Player = new PlayerActions();

    /// <summary>
    /// Actions give only default values until enabled, so this must run first.
    /// </summary>
    public void Enable()
    {
        Player.Rotation.Enable();
        Player.Rotate1More.Enable();
        Player.Movement.Enable();
        Player.Shooting.Enable();
    }

    public class PlayerActions
    {
        public readonly InputAction Rotation = new InputAction("Rotation", binding: "<Gamepad>/rightStick");
        public readonly InputAction Rotate1More = new InputAction("Rotate1More", binding: "<Gamepad>/rightTrigger");
        public readonly InputAction Movement = new InputAction("Movement", binding: "<Gamepad>/leftStick");
        public readonly InputAction Shooting = new InputAction("Shooting", binding: "<Gamepad>/buttonSouth");
    }
}
