/*
 * Empty public class that declares no members or behavior.
 */
namespace MeldevioDirect_DB
{
    public class Placeholder
    {
    }
}
