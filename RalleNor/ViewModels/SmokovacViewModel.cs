namespace RalleNor.ViewModels
{
    /// <summary>
    /// Binding context of SmokovacPage, whose compiled bindings read About, Demo and Paid.
    /// </summary>
    public class SmokovacViewModel
    {
        public SmokovacViewModel()
        {
            Paid = true;
            // Demo is always the inverse of Paid, so the page shows either the notice or the guide.
            Demo = !Paid;
            About = "Smokovac lies in Morača Canyon, 5 km northwest of Podgorica. Smoki is a 400 meter long wall of limestone with around 80 sport routes from 4 to 8b+, " +
                "Wonderwall a 30 meter tall cliff of overhanging streaked limestone with routes from 6c to 8b, with the small Dementia wall on its approach, " +
                "and Titograd sits on the Morača riverside just 10 minutes from the city center.";
        }

        public string About { get; set; }
        public bool Demo { get; set; }
        public bool Paid { get; set; }
    }
}
