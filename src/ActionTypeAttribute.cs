using System;

/// <summary>
/// Marks a reply handler with the action whose reply it handles and the scene it belongs to.
/// </summary>
[AttributeUsage(AttributeTargets.Method)]
public class ActionTypeAttribute : Attribute
{
    public ActionTypeAttribute(Protocol.ActionType actionType, SceneType sceneType)
    {
        ActionType = actionType;
        SceneType = sceneType;
    }

    public Protocol.ActionType ActionType { get; }

    public SceneType SceneType { get; }
}

/// <summary>
/// The scene a handler marked with ActionTypeAttribute runs in.
/// </summary>
public enum SceneType
{
    Normal,
}
