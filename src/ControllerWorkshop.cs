/// <summary>
/// Base of the workshop controllers that paint one part of a car.
/// </summary>
public abstract class ControllerWorkshop
{
}
