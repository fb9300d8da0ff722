/// <summary>
/// What MixerDrag does once mixing finishes: slide nextItem to itemPos, send MethodName to reciverObject, or neither.
/// </summary>
public enum ObjectCall
{
    action, MethodCall, none
}
