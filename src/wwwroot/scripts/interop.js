// The library's plain script: global functions it calls through IJSRuntime. A host includes it
// with <script src="_content/zalrorel.product.ui.shared/scripts/interop.js"></script>.
(function () {
    let authChannel = null;
    const channel = () => authChannel ??= new BroadcastChannel('zalrorel-auth-channel');

    // Other tabs receive the message; a channel does not hear its own posts.
    window.postAuthChannelMessage = function (message) {
        channel().postMessage(message);
    };

    window.createAuthChannel = function (dotNetRef) {
        channel().onmessage = e => dotNetRef.invokeMethodAsync('OnAuthChannelMessageEvent', e.data);
        return null;
    };
})();
