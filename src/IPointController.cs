/// <summary>
/// Moves a control point of generic type T up or down.
/// </summary>
public interface IPointController<T>
{
    void MovePointUp(T controlPoint);

    void MovePointDown(T controlPoint);
}
