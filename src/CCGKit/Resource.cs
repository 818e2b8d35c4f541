/*
 * Wraps a single integer id, assigned through the constructor.
 */
namespace CCGKit
{
    public class Resource
    {
        public int id;

        public Resource(int id)
        {
            this.id = id;
        }
    } /* Resource */

} // namespace CCGKit
