namespace PeltaZo
{
    public class Constants
    {
        public Constants()
        {
        }
    }

}
