// Stand-in for the hosted backend client's sign-in: callbacks, errors, the Client, and users kept in memory by the Backend.
using System;

namespace PlayerIOClient {
	public delegate void Callback();
	public delegate void Callback<T>(T value);

	/// <summary>
	/// Only these eight codes exist here, while the real client's ErrorCode enum has many more, so
	/// code that switches on other codes never sees them in this stub.
	/// </summary>
	public enum ErrorCode { GeneralError, InvalidRegistrationData, UnknownUser, InvalidPassword, UnknownRoom, UnknownIndex, InvalidIndexValue, ObjectAlreadyExists }

	public class PlayerIOError {
		public ErrorCode ErrorCode;
		public string Message;

		public PlayerIOError(ErrorCode errorCode, string message) {
			ErrorCode = errorCode;
			Message = message;
		}

		public override string ToString() {
			return ErrorCode + ": " + Message;
		}
	}

	public class Client {
		public string ConnectUserId;
		public BigDB BigDB = new BigDB();
		public Multiplayer Multiplayer = new Multiplayer();

		public Client(string connectUserId) {
			ConnectUserId = connectUserId;
		}
	}

	// Every callback runs at once, on the caller's thread. The game id is not checked: there is one game.
	public static class PlayerIO {
		public static void ConnectAsGuest(string gameId, Callback<Client> success, Callback<PlayerIOError> error) {
			Client client = new Client("Guest" + Backend.NextGuestNumber());
			if (success != null) success(client);
		}

		public static void Connect(string gameId, string userName, string password, Callback<Client> success, Callback<PlayerIOError> error) {
			if (string.IsNullOrEmpty(userName)) {
				Backend.Fail(error, ErrorCode.UnknownUser, "Please enter a user name");
				return;
			}
			Backend.User user = Backend.FindUser(userName);
			if (user == null) {
				Backend.Fail(error, ErrorCode.UnknownUser, "There is no user named '" + userName + "'");
			} else if (user.Password != (password ?? "")) {
				Backend.Fail(error, ErrorCode.InvalidPassword, "Wrong password for user '" + userName + "'");
			} else if (success != null) {
				success(new Client("simple" + user.Name));
			}
		}

		public static void Register(string gameId, string userName, string password, string email, Callback<Client> success, Callback<PlayerIOError> error) {
			if (string.IsNullOrEmpty(userName) || string.IsNullOrEmpty(password)) {
				Backend.Fail(error, ErrorCode.InvalidRegistrationData, "A user name and a password are required");
			} else if (Backend.FindUser(userName) != null) {
				Backend.Fail(error, ErrorCode.InvalidRegistrationData, "The user name '" + userName + "' is already taken");
			} else {
				Backend.AddUser(userName, password, email);
				Connect(gameId, userName, password, success, error);
			}
		}

		public static void RecoverPassword(string gameId, string userNameOrEmail, Callback success, Callback<PlayerIOError> error) {
			if (string.IsNullOrEmpty(userNameOrEmail) || Backend.FindUser(userNameOrEmail) == null) {
				Backend.Fail(error, ErrorCode.UnknownUser, "No user has the name or e-mail address '" + userNameOrEmail + "'");
			} else if (success != null) {
				// Success is reported once a matching user is found, and nothing is sent to that
				// user, unlike the real recovery, which sends an e-mail.
				success();
			}
		}
	}
}
