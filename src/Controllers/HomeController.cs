/*
 * Serves the default view at the site root.
 */
using Microsoft.AspNetCore.Mvc;

namespace SettingsDriverCore.Controllers;

public class HomeController : Controller
{
    [Route("/")]
    public IActionResult Index()
    {
        return View();
    }
}
