/*
 * Abstract base that requires subclasses to implement one protected hook taking any object.
 */
namespace ERPAssets.BaseData
{
    internal abstract class CommandAutu
    {
        /// <summary>
        /// The parameter is untyped, so each subclass must check or cast it.
        /// </summary>
        protected abstract void GetFlag(object o);
    }
}
