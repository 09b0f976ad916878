/// <summary>
/// Four states, RUN first, so a default value reads RUN.
/// </summary>
public enum RajiniStates
{
    RUN,
    SLIDE1,
    SLIDE2,
    SLIDE3
}
