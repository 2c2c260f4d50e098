/*
 * Declares UserInfo, an empty class with no members.
 */
using App.BO;

namespace App.BAL.Providers
{
    public class UserInfo
    {
    }
}
