/*
 * Empty class: only a parameterless constructor, with no state or behavior.
 */
namespace common.lanvitia.net
{
    public class TypeParser
    {
        public TypeParser()
        {

        }
    }
}
