// Stand-in for the licence component (the activation server client, ActiveClass.ActiveProduct) under the
// namespaces the add-in names. No licence server can be reached here: activation is always refused, the
// user is told so in a message box, and nothing is written (no registry key, no file).
using System.Windows.Forms;

namespace Activation
{
    internal static class Licence
    {
        public static void Refuse(string productFile, string edition, string regPath)
        {
            MessageBox.Show(
                "The product could not be activated: no licence server is available.\n\n"
                + "Product: " + productFile + "\nEdition: " + edition + "\n\nNothing was changed.",
                "Product Activation", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
    }
}

namespace ZenmeNex.EasyLinkMail.Active
{
    public static class ActiveClass
    {
        /// <summary>Tries to activate the product: always refused.</summary>
        public static void ActiveProduct(string productFile, string edition, string regPath)
        {
            Activation.Licence.Refuse(productFile, edition, regPath);
        }
    }
}

namespace KMSciences.EasyLinkMail.Active
{
    public static class ActiveClass
    {
        /// <summary>Tries to activate the product: always refused.</summary>
        public static void ActiveProduct(string productFile, string edition, string regPath)
        {
            Activation.Licence.Refuse(productFile, edition, regPath);
        }
    }
}

namespace KMSciences.EasyLink.Active
{
    public static class ActiveClass
    {
        /// <summary>Tries to activate the product: always refused.</summary>
        public static void ActiveProduct(string productFile, string edition, string regPath)
        {
            Activation.Licence.Refuse(productFile, edition, regPath);
        }
    }
}
