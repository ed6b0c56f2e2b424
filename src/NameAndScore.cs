/*
 * One ranking entry. Sorting a list of entries puts the higher score first.
 */
using System;

[Serializable]
public class NameAndScore : IComparable<NameAndScore>
{
    public string name;
    public int score;

    public int CompareTo(NameAndScore other)
    {
        return other.score.CompareTo(score);
    }
}
