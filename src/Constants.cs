namespace SeltaVik
{
    public static class Constants
    {
        /// <summary>
        /// Screen size classes, from App.SemanticDeviceSize.
        /// </summary>
        public enum DeviceSize
        {
            small,
            medium,
            large,
            xlarge
        }
    }
}
