/*
 * Builds one input action map named Gameplay in code. The constructor adds each action with a
 * keyboard binding and a gamepad binding, and MoveMove takes the left stick plus a WASD composite.
 * Callers reach the actions through Gameplay and call Enable on it before the actions report
 * input.
 */
using UnityEngine.InputSystem;

/// <summary>
/// The project's input actions, as the Input System's generated wrapper holds them: one Gameplay
/// map whose actions each have a keyboard and a gamepad binding.
/// </summary>
public class PlayerControl
{
    public GameplayActions Gameplay { get; } = new GameplayActions();

    public class GameplayActions
    {
        private readonly InputActionMap m_Gameplay = new InputActionMap("Gameplay");

        public InputAction MoveMove { get; }
        public InputAction Jump { get; }
        public InputAction Attack { get; }
        public InputAction Tackle { get; }
        public InputAction Shield { get; }
        public InputAction Magic1 { get; }
        public InputAction Magic2 { get; }
        public InputAction MagicRecovery { get; }
        public InputAction RecoveringMana { get; }
        public InputAction Select { get; }
        public InputAction Start { get; }

        public GameplayActions()
        {
            MoveMove = m_Gameplay.AddAction("MoveMove", binding: "<Gamepad>/leftStick");
            // The composite turns W/S into y +1/-1 and A/D into x -1/+1, giving one Vector2
            // alongside the stick binding.
            MoveMove.AddCompositeBinding("2DVector")
                .With("Up", "<Keyboard>/w")
                .With("Down", "<Keyboard>/s")
                .With("Left", "<Keyboard>/a")
                .With("Right", "<Keyboard>/d");
            Jump = AddButton("Jump", "<Keyboard>/space", "<Gamepad>/buttonSouth");
            Attack = AddButton("Attack", "<Keyboard>/j", "<Gamepad>/buttonWest");
            Tackle = AddButton("Tackle", "<Keyboard>/k", "<Gamepad>/buttonEast");
            Shield = AddButton("Shield", "<Keyboard>/l", "<Gamepad>/leftShoulder");
            Magic1 = AddButton("Magic1", "<Keyboard>/u", "<Gamepad>/rightShoulder");
            Magic2 = AddButton("Magic2", "<Keyboard>/i", "<Gamepad>/buttonNorth");
            MagicRecovery = AddButton("MagicRecovery", "<Keyboard>/o", "<Gamepad>/leftTrigger");
            RecoveringMana = AddButton("RecoveringMana", "<Keyboard>/r", "<Gamepad>/rightTrigger");
            Select = AddButton("Select", "<Keyboard>/tab", "<Gamepad>/select");
            Start = AddButton("Start", "<Keyboard>/escape", "<Gamepad>/start");
        }

        /// <summary>
        /// The keyboard path becomes the action's first binding and the gamepad path is added as a
        /// second, so either one drives the same action.
        /// </summary>
        private InputAction AddButton(string name, string keyboard, string gamepad)
        {
            InputAction action = m_Gameplay.AddAction(name, binding: keyboard);
            action.AddBinding(gamepad);
            return action;
        }

        /// <summary>
        /// Enabling or disabling the map switches all eleven actions at once.
        /// </summary>
        public void Enable() { m_Gameplay.Enable(); }
        public void Disable() { m_Gameplay.Disable(); }
    }
}
