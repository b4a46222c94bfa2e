// Stand-in for the licence library GestoreLicenzeBL: it checks nothing and always refuses, so the
// program runs unlicensed.
namespace GestoreLicenzeBL
{
    public class Activation
    {
        public Activation(string configFileName, int uniqueSoftwareId)
        {
        }
        public bool CheckAttivazione()
        {
            return false;
        }
    }
}
