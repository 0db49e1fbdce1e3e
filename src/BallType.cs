public enum BallType
{
}
