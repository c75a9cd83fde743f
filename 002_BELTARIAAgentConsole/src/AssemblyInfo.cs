using System.Runtime.CompilerServices;

// The tests reach the console's internal texts (GeneralResources) and handlers.
[assembly: InternalsVisibleTo("BELTARIA.Agent.Tests")]
