/// <summary>
/// Declares four parameterless movement commands (left, right, forward, back) that implementers
/// must provide.
/// </summary>
public interface IHeroMoveDir
{
    void ToLeft();
    void ToRight();
    void ToForward();
    void ToBack();
}
