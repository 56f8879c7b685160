/*
 * Dependency contract with one parameterless void method for implementations to supply.
 */
namespace RalleLia.Dependencies
{
    public interface ICloseApplication
    {
        // App close
        void Quit();
    }
}
