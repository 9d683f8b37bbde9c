/// <summary>
/// Button kinds; NotDefined is 0, so an unset field reads as NotDefined.
/// </summary>
public enum ButtonTypes {
    NotDefined,
    Previous,
    Next,
}
