// The test project reaches the console's internal start-up members (FormStartup.LoginForm, FormLogin.formMain).
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Tests")]
