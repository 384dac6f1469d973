/*
 * Holds the button names that UIManager.ButtonManage compares with the clicked object's name; the
 * private constructor stops the class from being instantiated.
 */
namespace RollingBall.UIInput
{
    public sealed class ConstantNamesButtons
    {
        public const string play = "Play", noAds = "NoADS", 
        shopAndAchievements = "ShopAndAchievements",
        help = "Help",
        records = "Records",
        linkToGooglePlay = "LinkToGooglePlay",
        exit = "Exit",
        closeShop = "CloseShop";

        ConstantNamesButtons() { }
    }
}
