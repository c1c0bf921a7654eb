/// <summary>
/// Values start at one, so a default zero matches no member.
/// </summary>
public enum PaymentType {
    Star = 1,
    Currency = 2,
    Revive = 3
}
