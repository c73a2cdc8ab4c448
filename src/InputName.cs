/// <summary>
/// Names fourteen inputs, with integer values 0 to 13 in declaration order.
/// </summary>
public enum InputName
{
    A,
    B,
    X,
    Y,
    RB,
    LB,
    RT,
    LT,
    LeftStickClick,
    RightStickClick,
    Start,
    Back,
    Z,
    P
}
