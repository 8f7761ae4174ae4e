/*
 * Holds two keyboard actions, Jump on space and Restart on r; PlayerControls.Enable registers both
 * so key presses fire their performed events, and Disable stops that.
 */
using UnityEngine.InputSystem;

public class InputActions
{
    public PlayerControlsActions PlayerControls = new PlayerControlsActions();

    public class PlayerControlsActions
    {
        public InputAction Jump = new InputAction("Jump", binding: "<Keyboard>/space");
        public InputAction Restart = new InputAction("Restart", binding: "<Keyboard>/r");

        public void Enable()
        {
            Jump.Enable();
            Restart.Enable();
        }

        public void Disable()
        {
            Jump.Disable();
            Restart.Disable();
        }
    }
}
