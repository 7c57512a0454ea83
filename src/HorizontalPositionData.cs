/// <summary>
/// Immutable holder for one lane's x coordinate, set in the constructor.
/// </summary>
public class HorizontalPositionData
{
    private float mXPos;

    public HorizontalPositionData(float xPos)
    {
        mXPos = xPos;
    }

    public float XPos
    {
        get { return mXPos; }
    }
}
