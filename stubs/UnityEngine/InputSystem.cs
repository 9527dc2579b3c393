// A stand-in for Unity's Input System: actions read their bindings from Host.Controls.
using System;
using System.Collections.Generic;

namespace UnityEngine.InputSystem
{
    public class InputAction
    {
        public struct CallbackContext { }

        public event Action<CallbackContext> performed;
        readonly string binding;
        readonly Dictionary<string, string> parts = new(StringComparer.OrdinalIgnoreCase);
        bool pressed;

        public InputAction(string name = null, string binding = null) => this.binding = binding;

        public void Enable()
        {
            if (!Host.actions.Contains(this)) Host.actions.Add(this);
        }

        /// <summary>A 2DVector composite reads (right - left, up - down).</summary>
        Vector2 Value => parts.Count == 0 ? Host.Read(binding)
            : new Vector2(Part("Right") - Part("Left"), Part("Up") - Part("Down"));

        float Part(string part) => parts.TryGetValue(part, out var path) ? Host.Read(path).x : 0;

        public TValue ReadValue<TValue>() where TValue : struct => (TValue)(object)Value;

        public bool IsPressed()
        {
            var value = Value;
            return MathF.Sqrt(value.x * value.x + value.y * value.y) > 0.5f;
        }

        public CompositeSyntax AddCompositeBinding(string composite) => new(this);

        public struct CompositeSyntax
        {
            readonly InputAction action;
            internal CompositeSyntax(InputAction action) => this.action = action;

            public CompositeSyntax With(string name, string binding)
            {
                action.parts[name] = binding;
                return this;
            }
        }

        /// <summary>The Input System's update: performed goes out when the action is newly pressed.</summary>
        internal void Update()
        {
            var now = IsPressed();
            // Performed fires once per press, when the magnitude first rises above 0.5. Unity's
            // default Value action also performs on each change of value while actuated.
            if (now && !pressed) performed?.Invoke(default);
            pressed = now;
        }
    }

    public class Mouse
    {
        public static Mouse current { get; } = new();
        public ButtonControl leftButton { get; } = new("<Mouse>/leftButton");
    }

    public class ButtonControl
    {
        readonly string path;
        internal ButtonControl(string path) => this.path = path;
        public bool isPressed => Host.Read(path).x > 0.5f;
    }
}
