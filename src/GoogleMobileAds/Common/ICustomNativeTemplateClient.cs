using System.Collections.Generic;

namespace GoogleMobileAds.Common
{
    // Interface for the custom native template ad.
    public interface ICustomNativeTemplateClient
    {
        // Gets the Id of the custom native template
        string GetTemplateId();

        // Gets the image resource of a given key. Returns null if no image is found. Should only be
        // used for native custom template ads.
        byte[] GetImageByteArray(string key);

        // Gets the list of available native assets. Should only be used for native custom template ads.
        List<string> GetAvailableAssetNames();

        // Gets the text resource of a given key. Returns null if no image is found. Should only be
        // used for native custom template ads.
        string GetText(string key);

        // Performs an asset click. Should only be used for native custom template ads.
        void PerformClick(string assetName);

        // Records a click event for this custom template ad. Should only be used for native custom template
        // ads.
        void RecordImpression();
    }
} // namespace GoogleMobileAds.Common
