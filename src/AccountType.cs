/*
 * Declares the account tiers, from Basic500 up to Unlimited, as one enum.
 */
using System.Windows.Forms;

namespace CyteVia
{
    public enum AccountType
    {
        Basic500,
        Pro1000,
        Pro1500,
        Pro2000,
        Pro3000,
        Unlimited
    }
}
