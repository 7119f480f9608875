// Stand-in for the vehicle-physics package's ContinuousTransmission: holds its ratio range.
public class ContinuousTransmission : Transmission
{
    public float maxRatio = 2f;
}
