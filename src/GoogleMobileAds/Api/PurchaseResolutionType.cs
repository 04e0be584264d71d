namespace GoogleMobileAds.Api
{
     /// <summary>
     /// The resolution type of a custom in-app purchase.
     /// </summary>
     public enum PurchaseResolutionType
     {

         /// <summary>
         /// Failure is 0, so an unset resolution reads as Failure.
         /// </summary>
         Failure,

         Success,

         Cancelled,

         InvalidProduct,

     };
}
