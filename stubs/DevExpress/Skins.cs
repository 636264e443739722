// Stand-in for DevExpress's SkinManager (DevExpress.Skins). Windows Forms draws its own
// frames here, so there is nothing to enable.
namespace DevExpress.Skins
{
    public static class SkinManager
    {
        public static void EnableFormSkins()
        {
        }
    }
}
