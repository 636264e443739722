/*
 * Holds a file name string that starts as the constructor argument and can later be replaced or
 * read back.
 */
namespace TapasApp
{
    class SREC_Generated_File_Name
    {
        private string Default = "No_Name_Chosen";
        public SREC_Generated_File_Name(string filename)
        {
            Default = filename;
        }

        public void set_SREC_Generated_File_Name(string name)
        {
            Default = name;
        }

        public string get_SREC_Generated_File_Name()
        {
            return Default;
        }
    }
}
