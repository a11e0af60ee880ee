/// <summary>
/// Joins the tempo setter and getter, redeclaring Tempo with both accessors using new.
/// </summary>
public interface ITempoGetSet : ITempoSet, ITempoGet
{
    new int Tempo { get; set; }
}
