/// <summary>
/// Integer hand-type codes held by EvalueResult; the evaluators and suggestions test them only for
/// equality.
/// </summary>
public class HandValueType
{
    public const int HIGH_CARD = 0;
    public const int ONE_PAIR = 1;
    public const int THREE_OF_A_KIND = 2;
    public const int FOUR_OF_A_KIND = 3;
    public const int STRAIGHT = 4;
    public const int STRAIGHT_TWO_PAIR = 5;
    public const int ROYAL_FLUSH = 6;
}
