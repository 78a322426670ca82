/*
 * Bundles five strings that the constructor sets in argument order; as a struct it is copied whole
 * when assigned, so changing a copy leaves the original unchanged.
 */
namespace FileManage
{
    public struct TagWrapper
    {
        public string WorkList;
        public string OfProject;
        public string value1;
        public string value2;
        public string value3;

        /// <summary>
        /// A TagWrapper built without this constructor has all five fields null.
        /// </summary>
        public TagWrapper(string worklist,string ofproject,string v1,string v2,string v3)
        {
            this.WorkList = worklist;
            this.OfProject = ofproject;
            this.value1 = v1;
            this.value2 = v2;
            this.value3 = v3;
        }

    }
}
