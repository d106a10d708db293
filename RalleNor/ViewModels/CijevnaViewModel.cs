namespace RalleNor.ViewModels
{
    /// <summary>
    /// Binding context of CijevnaPage, whose compiled bindings read About, Demo and Paid.
    /// </summary>
    public class CijevnaViewModel
    {
        public CijevnaViewModel()
        {
            Paid = true;
            // Demo is always the inverse of Paid, so the page shows either the notice or the guide.
            Demo = !Paid;
            About = "Cijevna Canyon is a deep gorge carved into the limestone by the Cemi River, with south facing walls of mostly vertical routes 20-25m high. " +
                "Lovka sits on the top of the hill above the canyon, with 28 routes from 6b to 7b+ on the Lovka cliff and the new Babydoll cliff. " +
                "The Jungle is a south facing wall with tufa lines, and Dark Side, bolted in November 2022, is the newest crag and faces north.";
        }

        public string About { get; set; }
        public bool Demo { get; set; }
        public bool Paid { get; set; }
    }
}
