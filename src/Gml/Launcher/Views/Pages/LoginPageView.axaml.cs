/*
 * Login view code-behind that focuses the login box on activation, then the two-factor box
 * whenever the view model shows it.
 */
using ReactiveUI;
using Avalonia.ReactiveUI;
using System;
using System.Reactive.Linq;
using System.Reactive.Disposables;
using Avalonia.Controls;
using Avalonia.Markup.Xaml;
using Gml.Launcher.ViewModels.Pages;

namespace Gml.Launcher.Views.Pages;

public partial class LoginPageView : ReactiveUserControl<LoginPageViewModel>
{
	public LoginPageView()
	{
		this.WhenActivated(disposables => {
			this.FindControl<TextBox>("LoginBox")?.Focus();
			// WhenAnyValue also emits the current value, so an already-visible two-factor box
			// takes focus from LoginBox.
			this.WhenAnyValue(x => x.ViewModel.Is2FaVisible)
			    .Where(visible => visible)
			    .Subscribe(_ => this.FindControl<TextBox>("TwoFactorBox")?.Focus())
			    .DisposeWith(disposables);
		});

		// Activation runs later, after attachment, so the loaded controls exist for FindControl.
		AvaloniaXamlLoader.Load(this);
	}
}
