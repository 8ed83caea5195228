/*
 * Two-way choice between a weld, stored as 0, and contact, stored as 1.
 */
namespace ConModeler.ConnectionPlugIn
{
    public enum WeldOrContact
    {
        Weld = 0,
        Contact = 1
    }
}
