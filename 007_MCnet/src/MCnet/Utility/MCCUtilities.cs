using System;

namespace MCnet.Utility
{
    /// <summary>
    /// General purpose utilities for MC4 DLL Operations
    /// </summary>
    public static class MCCUtilities
    {
        /// <summary>
        /// Generates the playback parameter for MC4 with the selected zone
        /// </summary>
        /// <param name="param">Original playback feature: QUEUE_PLAY, QUEUE_PAUSE, GET_NEXT_MUSIC_URL, etc.</param>
        /// <param name="zoneIndex">Zone to apply to the param.  Must not be less than 0, 
        /// with the exception of "-1" for no zone provided.</param>
        /// <returns>Specialized paramter value for Media Center's use.  Make sure all parameter values use 
        /// this method to ensure this valid value is applied; some requests must have the zone index value sent in while others
        /// require it to be stripped.</returns>
        public static int MakeMCCPlaybackParam(int param, int zoneIndex)
        {
            // -1 is the only negative value accepted; it means no zone, so anything lower cannot
            // be packed into the high byte.
            if (zoneIndex < -1)
            {
                throw new ArgumentOutOfRangeException("zoneIndex", 
                                                      "Invalid Zone Index provided (less than -1): " + zoneIndex);
            }
            
            // The low 24 bits carry the feature and the high byte carries zone index plus one, so
            // zone 0 becomes 1 and 0 stays free for no zone. For example zone 2 sets the high byte
            // to 3.
            return (zoneIndex == -1)
                       ? param & 16777215
                       : Convert.ToInt32((((zoneIndex + 1) << 24) & 4278190080L) | ((uint) param & 16777215));

        }
    }
}
